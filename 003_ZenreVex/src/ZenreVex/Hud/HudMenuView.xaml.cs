using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.Hud
{
    public partial class HudMenuView : UserControl
    {
    }
}
