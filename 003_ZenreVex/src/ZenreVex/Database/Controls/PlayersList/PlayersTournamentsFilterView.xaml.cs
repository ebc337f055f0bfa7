using System.Windows.Controls;

namespace ZenreVex.Database
{
    /// <summary>
    /// Interaction logic for PlayersTournamentsFilterView.xaml
    /// </summary>
    public partial class PlayersTournamentsFilterView : UserControl
    {
    }
}
