using Common;
using ZenreVex.Database;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class TournamentsGraphReportViewModel
    {
        /// <summary>
        /// The graph of the player's tournament winnings, in the currency given.
        /// </summary>
        public TournamentsGraphReportViewModel(Currencies currencies)
            : base(ReportTypes.Graphs, true, null)
        {
            this.currencies = currencies;
            tournamentInfoRepository = Workflow.Get<TournamentInfoRepository>();
        }
    }
}
