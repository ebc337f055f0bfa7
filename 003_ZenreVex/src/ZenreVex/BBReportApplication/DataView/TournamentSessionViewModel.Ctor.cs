using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public partial class TournamentSessionViewModel
    {
        public TournamentSessionViewModel(TournamentSession session, PlayersStatisticsData psd, IPlayersProvider players)
        {
            Load(session, psd, players);
            RefreshCommand = new RelayCommand(Refresh, CanRefresh);
        }
    }
}
