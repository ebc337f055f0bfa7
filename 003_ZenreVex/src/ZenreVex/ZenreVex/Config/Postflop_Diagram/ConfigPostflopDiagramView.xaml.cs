using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Config.Postflop_Diagram
{
    /// <summary>
    /// Interaction logic for ConfigPostflopDiagramView.xaml
    /// </summary>
    public partial class ConfigPostflopDiagramView : UserControl
    {
    }
}
