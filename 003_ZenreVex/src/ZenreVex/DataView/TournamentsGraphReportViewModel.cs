/*
 * Rebuilds the tournament win graph from the player statistics' tournament summaries, narrowed by
 * the active report filter and date range. Update reads the filter and range first, then selects
 * summaries and builds and loads the graph model in a background task, and assigns the result to
 * Graph. IsUpdating and IsUpdated bracket the work.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class TournamentsGraphReportViewModel : ReportViewModel
    {
        public TournamentsWinGraphReportViewModel Graph
        {
            get
            {
                return graph;
            }
            set
            {
                graph = value;
                RaisePropertyChanged("Graph");
            }
        }

        public override async void Update()
        {
            PlayersStatisticsData psd = Psd;
            // Returns without changing the update flags when there is no data.
            if (psd?.TournamentSummaries == null)
            {
                return;
            }

            IsUpdated = false;
            IsUpdating = true;
            CancellationTokenSource = new CancellationTokenSource();
            ReportFilter reportFilter = FilterState.ActiveFilter;
            // A null filter counts as matching every tournament, so only the date range narrows
            // the summaries.
            bool isFilterHitsAllHands = reportFilter?.HitsAllTournaments() ?? true;
            ReportDateRange dataRange = DateRangeDialog.GetModel();
            bool isAllTime = dataRange.AllTime;

            TournamentsWinGraphReportViewModel tournamentsWinGraphReportViewModel = await Task<TournamentsWinGraphReportViewModel>.Factory.StartNew(() =>
            {
                List<PlayerTournamentSummary> summaries;
                // The summaries are selected while holding Psd's monitor, while the graph model is
                // built after the lock is released.
                lock (Psd)
                {
                    // With a filter, each summary must pass both the date check and the filter;
                    // with no filter, all-time takes every summary and otherwise only the date
                    // intersection applies.
                    if (!isFilterHitsAllHands)
                    {
                        summaries = Psd.TournamentSummaries.GetAllSummaries()
                            .Where(x => (isAllTime || dataRange.Intersects(x.DateStart, x.DateEnd)) && reportFilter.HitsTournament(x, tournamentInfoRepository.Get(x.TournamentId)))
                            .ToList();
                    }
                    else if (isAllTime)
                    {
                        summaries = Psd.TournamentSummaries.GetAllSummaries();
                    }
                    else
                    {
                        summaries = Psd.TournamentSummaries.GetAllSummaries()
                            .Where(x => dataRange.Intersects(x.DateStart, x.DateEnd))
                            .ToList();
                    }
                }

                TournamentsWinGraphReportViewModel result = new TournamentsWinGraphReportViewModel(summaries, currencies);
                // Loading runs on the background task, so Graph receives an already loaded model.
                result.Load();
                return result;
            });
            Graph = tournamentsWinGraphReportViewModel;

            IsUpdating = false;
            IsUpdated = true;
        }

        private readonly Currencies currencies;
        private TournamentInfoRepository tournamentInfoRepository;
        private TournamentsWinGraphReportViewModel graph;
    }
}
