using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public partial class TournamentsWinGraphsByPeriod
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TournamentsWinGraphsByPeriod(PlayerTournamentSummaries playerTournamentSummaries)
        {
            Task.Run(() => PlayerTournamentSummaries_DataChanged(playerTournamentSummaries)).ContinueWith(PresentDataOnDispatcher);
        }
    }
}
