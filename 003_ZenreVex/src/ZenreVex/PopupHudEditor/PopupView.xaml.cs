/*
 * WPF user control code-behind exposing a SelectionMarkerBrush dependency property that can be set
 * or bound from XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Interaction logic for PopupView.xaml
    /// </summary>
    public partial class PopupView : UserControl
    {
        /// <summary>
        /// The default is null, so no marker brush applies until one is set or bound.
        /// </summary>
        public static readonly DependencyProperty SelectionMarkerBrushProperty =
            DependencyProperty.Register("SelectionMarkerBrush", typeof(System.Windows.Media.Brush), typeof(PopupView), new PropertyMetadata(null));
        public System.Windows.Media.Brush SelectionMarkerBrush
        {
            get { return (System.Windows.Media.Brush)GetValue(SelectionMarkerBrushProperty); }
            set { SetValue(SelectionMarkerBrushProperty, value); }
        }
    }
}
