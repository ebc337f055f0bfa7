using System.Windows.Controls;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for HandsTabsView.xaml
    /// </summary>
    public partial class HandsTabsView : UserControl
    {
    }
}
