using System.Windows.Controls;

namespace ZenreVex.DataView
{
    public partial class WinGraphOptionsMenu : UserControl
    {
    }
}
