using Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Button = System.Windows.Controls.Button;

namespace ZenreVex.Common
{
    /// <summary>
    /// Base class for popup (all popup should be inherited from it and correct NormalStyle in App.xaml should be set)
    /// </summary>
    public partial class PopupWindow : Window
    {
        /// <summary>
        /// Background brush of popup's buttons caption
        /// </summary>
        public Brush TitleHoveredElementsBackgroundBrush
        {
            get => (Brush) GetValue(TitleHoveredElementsBackgroundBrushProperty);
            set => SetValue(TitleHoveredElementsBackgroundBrushProperty, value);
        }

        public bool EnableRootScrollViewer
        {
            get => (bool) GetValue(EnableRootScrollViewerProperty);
            set => SetValue(EnableRootScrollViewerProperty, value);
        }

        /// <summary>
        /// Null by default, so the brush comes only from a style or an explicit set.
        /// </summary>
        public static readonly DependencyProperty TitleHoveredElementsBackgroundBrushProperty = DependencyProperty.Register("TitleHoveredElementsBackgroundBrush", typeof(Brush), typeof(PopupWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty EnableRootScrollViewerProperty = DependencyProperty.Register("EnableRootScrollViewer", typeof(bool), typeof(PopupWindow), new PropertyMetadata(true));

        /// <summary>
        /// Creates hands list popup window
        /// </summary>
        /// <param name="handListView">Content of popup window</param>
        /// <returns>Created popup window</returns>
        public static PopupWindow CreateHandsListPopup(UIElement handListView)
        {
            // Only this factory turns EnableRootScrollViewer off; Create keeps the registered
            // default of true.
            return new PopupWindow(5, 5) { Content = handListView, EnableRootScrollViewer = false };
        }

        public static PopupWindow Create(UIElement content)
        {
            return new PopupWindow(5, 5) { Content = content };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template without PART_CloseButton is allowed; the close handler is then not
            // attached, and the popup must be closed some other way.
            var closeButton = GetTemplateChild("PART_CloseButton");
            if (closeButton != null)
                closeButton.Cast<Button>().Click += CloseButton_Click;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
