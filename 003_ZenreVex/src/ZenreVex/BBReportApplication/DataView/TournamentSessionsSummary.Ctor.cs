using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public partial class TournamentSessionsSummary
    {
        public TournamentSessionsSummary()
        {
            winData = new TournamentsWinData();
        }
    }
}
