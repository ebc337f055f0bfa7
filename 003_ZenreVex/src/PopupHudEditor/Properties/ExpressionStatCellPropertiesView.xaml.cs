/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent, which builds
 * the visual tree declared in the matching XAML file.
 */
using System.Windows.Controls;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Interaction logic for ExpressionStatCellPropertiesView.xaml
    /// </summary>
    public partial class ExpressionStatCellPropertiesView : UserControl
    {
        public ExpressionStatCellPropertiesView()
        {
            InitializeComponent();
        }
    }
}
