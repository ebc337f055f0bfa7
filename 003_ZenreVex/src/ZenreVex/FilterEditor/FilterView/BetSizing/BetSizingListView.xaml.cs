/*
 * Code-behind for a WPF user control; its constructor only loads the XAML content.
 */
using System.Windows.Controls;

namespace ZenreVex.FilterEditor
{
    public partial class BetSizingListView : UserControl
    {
        public BetSizingListView()
        {
            this.InitializeComponent();
        }
    }
}
