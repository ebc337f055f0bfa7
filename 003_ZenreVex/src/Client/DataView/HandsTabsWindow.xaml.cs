using ObteTia;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for HandsTabsWindow.xaml
    /// </summary>
    public partial class HandsTabsWindow : MaterialWindow
    {
    }
}
