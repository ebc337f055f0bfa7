/*
 * Forwards mouse movement and exit over the graph to the GraphViewModel set as DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.DataView
{

    /// <summary>
    /// Interaction logic for GraphView.xaml
    /// </summary>
    public partial class GraphView : UserControl
    {
        private GraphViewModel ViewModel => (GraphViewModel)DataContext;

        private void MouseMove(object sender, MouseEventArgs e)
        {
            // Pointer X divided by the width less the items control's right margin, e.g. 150/300 =
            // 0.5; a null DataContext makes this do nothing.
            ViewModel?.OnMouseMove(Mouse.GetPosition(this).X / (ActualWidth - GrapsItemsControl.Margin.Right));
        }

        private void MouseLeave(object sender, MouseEventArgs e)
        {
            ViewModel?.OnMouseLeave();
        }
    }
}
