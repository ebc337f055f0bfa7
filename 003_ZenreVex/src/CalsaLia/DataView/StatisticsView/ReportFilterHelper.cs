/*
 * Decides whether one hand row passes the current report filter, and keeps a running session
 * length across calls. Each call measures the gap between this hand's date and the date seen on
 * the previous call, so hands must be fed in date order for the session time to mean anything. The
 * flags then pick one of several tests: rebuy count from tournament summaries, the hand-data
 * filter plus session length, or the tournament-info filter.
 */
using System;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class ReportFilterHelper
    {
        readonly bool _doesUseSessionsInfo;
        readonly PlayersStatisticsData _playersStatisticsData;
        ReportFilter _reportFilter;
        bool _doesIgnoreSessionsInfo;
        bool _doesUsePlayingForTournamentInfo;
        bool _doesUseTournamentId;
        TournamentInfoRepository _tournamentInfoRepository;
        /// <summary>
        /// Time played in the current session, built up from gaps between consecutive hands and
        /// reset to zero when a gap is too long.
        /// </summary>
        TimeSpan playedMinutes;
        DateTime prevdata;

        public ReportFilter ReportFilter
        {
            get { return _reportFilter; }
            set { _reportFilter = value; }
        }
        
        public bool ProcessReportHandData(ReportHandData data)
        {
            if (!_doesIgnoreSessionsInfo)
            {
                // A gap longer than the session's inactive limit starts a new session. Otherwise
                // the gap is added, so hands at 10:00 and 10:05 add five minutes.
                if (data.Date - prevdata > SessionsHelper.MaxInactiveIntervalInSession)
                    playedMinutes = new TimeSpan();
                else
                    playedMinutes += data.Date - prevdata;
                prevdata = data.Date;
            }

            if (_doesUseSessionsInfo)
            {
                if (!_doesUseTournamentId)
                {
                    // In this branch only rebuys are tested. A tournament without a summary counts
                    // as zero rebuys.
                    var summary = _playersStatisticsData.TournamentSummaries.GetSummary(data.TournamentId);
                    int rebuysCount = summary == null ? 0 : summary.RebuysCount;
                    return ReportFilter.RebuysRange.Contains(rebuysCount);
                }

                if (_doesUsePlayingForTournamentInfo)
                    return ReportFilter.ReportHandDataFilter.Hits(data) && (_doesIgnoreSessionsInfo ||
                            ReportFilter.ReportHandDataFilter.CurrentSessionLengthMinutes.Contains(
                                playedMinutes.TotalMinutes));

                // A hand whose tournament has no stored info is rejected.
                var info = _tournamentInfoRepository.Get(data.TournamentId);
                return info != null && ReportFilter.TournamentInfoFilter.Hits(info);
            }

            // Session length is checked here rather than inside ReportHandDataFilter.Hits, whose
            // own checks never read it.
            return ReportFilter.ReportHandDataFilter.Hits(data) && 
                (_doesIgnoreSessionsInfo || ReportFilter.ReportHandDataFilter.CurrentSessionLengthMinutes.Contains(playedMinutes.TotalMinutes));
        }
    }
}
