using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class LastTournamentsReportRow
    {
        public LastTournamentsReportRow()
        {
        }

        /// <summary>
        /// The row of one tournament, its net won in <paramref name="currency"/>.
        /// </summary>
        public LastTournamentsReportRow(PlayerTournamentSummary summary, TournamentInfo info, Currencies currency)
        {
            Summary = summary;
            TournamentInfo = info;
            Type = ZenreVex.DataModel.TournamentType.FromTournamentInfo(info);
            NetWon = (summary.NetWon(info) ?? 0).ConvertCurrencies(info.Currency, currency);
        }
    }
}
