/*
 * Code-behind for a WPF user control; its constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace ZenreVex.FilterEditor
{
    public partial class AvailableFilterGroupsView : UserControl
    {
        public AvailableFilterGroupsView()
        {
            this.InitializeComponent();
        }
    }
}
