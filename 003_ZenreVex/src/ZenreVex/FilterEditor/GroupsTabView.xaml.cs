using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// Interaction logic for GroupsTabView.xaml
    /// </summary>
    public partial class GroupsTabView : UserControl
    {

    }
}
