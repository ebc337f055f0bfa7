using System.Windows.Controls;

namespace ZenreVex.Common.Controls.CustomControls.PlayerAliases
{
    public partial class ConfigAliasesView : UserControl
    {
    }
}
