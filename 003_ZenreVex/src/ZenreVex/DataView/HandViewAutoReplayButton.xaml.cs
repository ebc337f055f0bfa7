using System.Windows.Controls;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for HandViewAutoReplayButton.xaml
    /// </summary>
    public partial class HandViewAutoReplayButton : UserControl
    {
    }
}
