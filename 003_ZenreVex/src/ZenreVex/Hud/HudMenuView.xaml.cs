using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.Hud
{
    public class HudMenuView : UserControl
    {
    }
}
