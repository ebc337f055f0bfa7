using System.Windows.Controls;

namespace ZenreVex.DataView;

public partial class TournamentsWinGraphReportView : UserControl
{
}
