/*
 * Carries one tournament's info, summary, type and net winnings for a report row, and picks that
 * tournament's hands out of a player's report data.
 */
using System.Collections.Generic;
using System.Linq;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class LastTournamentsReportRow
    {
        public TournamentInfo TournamentInfo { get; set; }

        public PlayerTournamentSummary Summary { get; set; }

        public ZenreVex.DataModel.TournamentType Type { get; set; }

        public double NetWon { get; set; }

        public IEnumerable<ReportHandData> GetReportHandDatas(IEnumerable<ReportHandData> playerReportData)
        {
            // The filter runs lazily, so TournamentInfo must be set before the result is
            // enumerated, since its Id is read for each item.
            return playerReportData.Where(x => x.TournamentId == TournamentInfo.Id);
        }
    }

}
