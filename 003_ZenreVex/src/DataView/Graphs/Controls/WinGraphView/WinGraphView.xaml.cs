/*
 * Code-behind that turns mouse movement over the lines area into a fraction of the plot width and
 * passes it to the view model. Leaving the area clears the highlight.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.DataView
{
    public partial class WinGraphView : UserControl
    {
        #pragma warning disable 114
        #pragma warning disable 108
        private WinGraphViewModel ViewModel => (WinGraphViewModel)DataContext;
        #pragma warning restore 114
        #pragma warning restore 108

        private void OnMouseMove_LinesContainer(object sender, MouseEventArgs e)
        {
            // The right margin of WinGraphLines is subtracted, so the lines area counts as the
            // full range. For example, a width of 600, a right margin of 100 and a mouse X of 250
            // give 0.5. ViewModel is null when no DataContext is set, and the call is then
            // skipped.
            ViewModel?.OnMouseMove(Mouse.GetPosition(this).X / (ActualWidth - WinGraphLines.Margin.Right));
        }

        private void OnMouseLeave_LinesContainer(object sender, MouseEventArgs e)
        {
            ViewModel?.OnMouseLeave();
        }
    }
}
