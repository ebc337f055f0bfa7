using Common;
using ZenreVex.Database;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public partial class ReportFilterHelper
    {
        /// <summary>
        /// Filters a report's hands by <paramref name="reportFilter"/>: cash hands by the hand filter; tournament hands by
        /// the rebuys range when it is set, else by the tournament filter when it is set, else by the hand filter.
        /// The current session's length is followed only when the filter limits it.
        /// </summary>
        public ReportFilterHelper(ReportFilter reportFilter, bool isTourney, PlayersStatisticsData playersStatisticsData)
        {
            _reportFilter = reportFilter;
            _playersStatisticsData = playersStatisticsData;
            _doesUseSessionsInfo = isTourney;
            _doesUseTournamentId = reportFilter.IsRebuysRangeDefault;
            _doesUsePlayingForTournamentInfo = reportFilter.TournamentInfoFilter.HitsAllHands();
            _doesIgnoreSessionsInfo = reportFilter.ReportHandDataFilter.CurrentSessionLengthMinutes
                .Overlaps(new ReportHandDataFilter().CurrentSessionLengthMinutes);
            if (isTourney)
                _tournamentInfoRepository = Workflow.Get<TournamentInfoRepository>();
        }
    }
}
