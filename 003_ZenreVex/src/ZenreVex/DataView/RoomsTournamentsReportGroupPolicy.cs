/*
 * Groups tournament results by the room each tournament was played in.
 */
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class RoomsTournamentsReportGroupPolicy : ITournamentSummaryGroupPolicy
    {
        public object GetGroup(PlayerTournamentSummary summary, TournamentInfo tournamentInfo)
        {
            return tournamentInfo.Room;
        }
    }
}
