using System.Windows.Controls;
using ZenreVex.Hud.UI;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Interaction logic for ActionHelperIndicatorView.xaml
    /// </summary>
    public partial class ActionHelperIndicatorView : UserControl
    {
    }
}
