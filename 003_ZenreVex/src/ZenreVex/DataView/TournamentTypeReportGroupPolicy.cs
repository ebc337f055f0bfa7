/*
 * Groups tournament results by a tournament type built from each tournament's info.
 */
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class TournamentTypeReportGroupPolicy : ITournamentSummaryGroupPolicy
    {
        public object GetGroup(PlayerTournamentSummary summary, TournamentInfo tournamentInfo)
        {
            return TournamentType.FromTournamentInfo(tournamentInfo);
        }
    }
}
