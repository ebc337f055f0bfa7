/*
 * Lets the user show or hide a stats popup's description. Each button sets IsDescriptionVisible,
 * stores the same value in ConfigPopupsOnStats, saves it and pins the window.
 */
using System.Windows;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public partial class PopupWithDescriptionWindow
    {
        /// <summary>
        /// Defaults to true, so the description shows until a button or binding sets it otherwise.
        /// </summary>
        public static readonly DependencyProperty IsDescriptionVisibleProperty =
            DependencyProperty.Register("IsDescriptionVisible", typeof(bool), typeof(PopupWithDescriptionWindow),
                new PropertyMetadata(true));
        public bool IsDescriptionVisible
        {
            get { return (bool)GetValue(IsDescriptionVisibleProperty); }
            set { SetValue(IsDescriptionVisibleProperty, value); }
        }

        /// <summary>
        /// Makes the description visible again and, like the other handler, pins the window.
        /// </summary>
        private void HidePopupViewButton_OnClick(object sender, RoutedEventArgs e)
        {
            IsDescriptionVisible = true;
            ConfigPopupsOnStats.I.IsDescriptionVisible = true;
            ConfigPopupsOnStats.I.Save();
            PinableWindowHelper.SetIsPinned(this, true);
        }

        private void HideDescriptionButton_OnClick(object sender, RoutedEventArgs e)
        {
            IsDescriptionVisible = false;
            ConfigPopupsOnStats.I.IsDescriptionVisible = false;
            ConfigPopupsOnStats.I.Save();
            PinableWindowHelper.SetIsPinned(this, true);
        }
    }
}
