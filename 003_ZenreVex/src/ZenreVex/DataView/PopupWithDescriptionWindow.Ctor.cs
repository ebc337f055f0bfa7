using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public partial class PopupWithDescriptionWindow
    {
        /// <summary>
        /// A stat's popup beside the description of its filter; the description shows as the user left it last time.
        /// </summary>
        public PopupWithDescriptionWindow(FrameworkElement popupView, FrameworkElement descriptionView)
        {
            InitializeComponent();

            AllowsTransparency = true;
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            Topmost = true;
            SizeToContent = SizeToContent.WidthAndHeight;
            Background = System.Windows.Media.Brushes.Transparent;

            PopupViewBorder.Child = WithHideButton(popupView, PopupViewBorder);
            if (descriptionView == null)
            {
                IsDescriptionVisible = false;
                DescriptionViewBorder.Visibility = Visibility.Collapsed;
                return;
            }

            DescriptionViewBorder.Child = WithHideButton(descriptionView, DescriptionViewBorder);
            IsDescriptionVisible = ConfigPopupsOnStats.I.IsDescriptionVisible;
        }

        private static UIElement WithHideButton(FrameworkElement view, Border border)
        {
            var button = border.Child;
            border.Child = null; // the button leaves the Border before the grid takes it
            var grid = new Grid();
            grid.Children.Add(view);
            if (button is FrameworkElement buttonElement)
            {
                buttonElement.HorizontalAlignment = HorizontalAlignment.Right;
                buttonElement.VerticalAlignment = VerticalAlignment.Top;
                grid.Children.Add(buttonElement);
            }

            return grid;
        }
    }
}
