using System.Windows.Controls;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Interaction logic for ActionHelperIndicatorView.xaml
    /// </summary>
    public partial class ActionHelperIndicatorView : UserControl
    {
    }
}
