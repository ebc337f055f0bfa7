using System.Windows.Controls;

namespace ZenreVex.Database
{
    /// <summary>
    /// Interaction logic for PlayersCashFilterView.xaml
    /// </summary>
    public partial class PlayersCashFilterView : UserControl
    {
    }
}
