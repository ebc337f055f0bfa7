using System.Collections.Generic;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class TournamentSession
    {
        /// <summary>
        /// A session made of one tournament, its amounts in <paramref name="currency"/>.
        /// </summary>
        public TournamentSession(PlayerTournamentSummary summary, TournamentInfo info, Currencies currency)
        {
            dateStarts = summary.DateStart;
            dateEnds = summary.DateEnd;
            this.currency = currency;
            tournaments = new List<LastTournamentsReportRow> { new LastTournamentsReportRow(summary, info, currency) };
            winData = new TournamentsWinData().Add(summary, info, currency);
            rebuysCount = summary.RebuysCount;
        }
    }
}
