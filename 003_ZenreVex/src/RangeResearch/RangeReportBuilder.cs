/*
 * Builds a range report result in two phases: it collects the matching players, then loads report
 * data for them. An optional observer is told when each phase starts and ends. The async entry
 * point runs the same synchronous build on a task-factory thread. The result object is instance
 * state that is replaced on every build.
 */
using ZenreVex.Model;
using ZenreVex.Poker;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace ZenreVex.RangeResearch
{
    public partial class RangeReportBuilder
    {
        private readonly IRangeReportBuildObserver _observer;
        private RangeReportResultData _reportResultData;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<RangeReportResultData> BuildReportAsync(RangeReport report, CancellationToken cancellationToken)
        {
            // The token is not passed to StartNew, so cancellation is only observed inside
            // BuildReport.
            return await Task<RangeReportResultData>.Factory.StartNew(() => BuildReport(report, cancellationToken));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RangeReportResultData BuildReport(RangeReport report, CancellationToken cancellationToken)
        {
            if (report == null)
                throw new ArgumentNullException(nameof(report));

            // The stored report with this id is deleted before the game type is checked, so it is
            // removed even when no result is produced.
            global::Common.Workflow.Get<IRangeResearchDbService>().DeleteReport(report.Id);
            _reportResultData = new RangeReportResultData();

            if(ConfigGameTypes.I.GetGameType(report.GameTypeOptionId) != null)
            {
                _observer?.OnFindingPlayersStarted();

                foreach (var nicknameRoom in RangeReportBuildHelper.GetDatas(report, cancellationToken, _observer))
                {
                    // Once cancellation is requested, the loop still runs the enumeration to its
                    // end but adds no more players.
                    if (cancellationToken.IsCancellationRequested)
                        continue;
                    _reportResultData.FoundPlayers.Add(nicknameRoom);
                }

                _observer?.OnFindingPlayersCompleted();

                _observer?.OnLoadingDataStarted();
                _reportResultData.Data = new RangeResearchDbServiceOnlyPlayers().GetReportData(_reportResultData.FoundPlayers, _observer, report.GameTypeOptionId, cancellationToken);
                _observer?.OnLoadingDataCompleted();
            }
            else
            {
                // With an unknown game type, the fresh empty result object is returned.
                Common.LogSessions.RangeResearch.LogErrorUnqiue("GameTypeOption not found in RangeReportBuilder.BuildReport");
            }

            return _reportResultData;
        }
    }
}
