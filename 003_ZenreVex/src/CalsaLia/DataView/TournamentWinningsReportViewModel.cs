/*
 * Builds a tournament winnings report. Update runs GetSummaries on a background task while holding
 * a lock on Psd. Each tournament summary that passes the active filter, the date range and the
 * group policy goes into one row per group and into overall totals. The results then replace Rows,
 * Summary and PlacesSummary. Selecting a row builds and loads a win graph for that row's
 * tournaments, and the export and show-hands handlers collect hand data from every row or from one
 * row under the active filter.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using Microsoft.Practices.Prism;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace ZenreVex.DataView {
    public partial class TournamentWinningsReportViewModel : ReportViewModel {
        /// <summary>
        /// Supplies the grouping key for each summary; a null key drops that summary from both the
        /// rows and the totals.
        /// </summary>
        private readonly ITournamentSummaryGroupPolicy groupPolicy;
        private IPlayersProvider playersProvider;
        private IReportRowTitleConverter converter;
        private ICustomSorter firstColumnSorter;
        private TournamentInfoRepository tournamentInfoRepo;

        private string firstColumnHeader;
        private ObservableCollection<TournamentWinningsRow> rows;
        private ListCollectionView rowsView;
        private TournamentsWinData summary;
        private TournamentsPlacesData placesSummary;
        private TournamentWinningsRow selectedRow;
        private TournamentsWinGraphReportViewModel winGraph;

        public IPlayersProvider Players { get => playersProvider; set => playersProvider = value; }
        public IReportRowTitleConverter IReportRowTitleConverter { get => converter; set => converter = value; }
        public ICustomSorter FirstColumnSorter { get => firstColumnSorter; set => firstColumnSorter = value; }
        public string FirstColumnHeader { get => firstColumnHeader; set => firstColumnHeader = value; }
        public ObservableCollection<TournamentWinningsRow> Rows {
            get => rows;
            set {
                rows = value;
                RaisePropertyChanged(nameof(Rows));
            }
        }

        public ListCollectionView RowsView {
            get => rowsView;
            set {
                rowsView = value;
                RaisePropertyChanged(nameof(RowsView));
            }
        }

        public TournamentsWinData Summary {
            get => summary;
            set {
                summary = value;
                RaisePropertyChanged(nameof(Summary));
            }
        }

        public TournamentsPlacesData PlacesSummary {
            get => placesSummary;
            set {
                placesSummary = value;
                RaisePropertyChanged(nameof(PlacesSummary));
            }
        }

        /// <summary>
        /// Overall totals are added in this currency, while each row is added in its own currency.
        /// </summary>
        public Currencies SummaryCurrency => ConfigCurrencies.I.MainCurrency;

        public TournamentWinningsRow SelectedRow {
            get => selectedRow;
            set {
                // Compared before assigning, so selecting the same row again does not rebuild the
                // graph; setting null leaves SelectedRowGraph unchanged.
                bool changed = selectedRow != value;
                selectedRow = value;
                RaisePropertyChanged(nameof(SelectedRow));

                if (changed && value != null) {
                    UpdateSelectedRow(value);
                }
            }
        }

        public TournamentsWinGraphReportViewModel SelectedRowGraph {
            get => winGraph;
            set {
                winGraph = value;
                RaisePropertyChanged(nameof(SelectedRowGraph));
            }
        }

        public ICommand ExportAllHandsCommand {
            // A new RelayCommand is created on every read of this property.
            get => new RelayCommand(() => ExportAllHandsAsync());
        }

        public RelayCommand<TournamentWinningsRow> ExportHandsFromRowCommand { get; set; }
        public RelayCommand<TournamentWinningsRow> ShowHandsCommand { get; set; }


        public override async void Update() {
            if (Psd?.TournamentSummaries == null) {
                return;
            }

            IsUpdated = false;
            IsUpdating = true;
            // A null selection does not trigger UpdateSelectedRow, so this only clears the
            // selection before the rows are replaced.
            SelectedRow = null;
            // GetSummaries checks this token once per summary and returns null as soon as
            // cancellation is requested.
            CancellationTokenSource = new CancellationTokenSource();
            TournamentsWinData summary = null;
            TournamentsPlacesData placesData = null;
            List<TournamentWinningsRow> result = await Task.Factory.StartNew(() => {
                // The lock on Psd is held for the whole grouping pass, so the summaries are
                // enumerated under it.
                lock (Psd) {
                    return GetSummaries(Psd.TournamentSummaries, CancellationTokenSource.Token, DateRangeDialog.GetModel(), groupPolicy, out summary, out placesData);
                }
            });

            // A null result means cancellation was observed, so the previous rows and totals are
            // kept.
            if (result != null) {
                Rows.Clear();
                Rows.AddRange(result);
                Summary = summary;
                PlacesSummary = placesData;
            }

            // These flags are reset whether or not the pass completed.
            IsUpdating = false;
            IsUpdated = true;
        }

        private async void UpdateSelectedRow(TournamentWinningsRow row) {
            if (row.TounamentsIds.Count > 0) {
                // Each tournament id is resolved back to its summary, and the graph is drawn in
                // the row's currency.
                SelectedRowGraph = new TournamentsWinGraphReportViewModel(row.TounamentsIds.Select(x => Psd.TournamentSummaries.GetSummary(x)).ToList(), row.Currency);
                // The graph is assigned before loading, so bindings see the new instance while its
                // data loads.
                await SelectedRowGraph.LoadAsync();
            } else {
                SelectedRowGraph = null;
            }
        }

        private List<TournamentWinningsRow> GetSummaries(PlayerTournamentSummaries summaries, CancellationToken ct, ReportDateRange dateRange, ITournamentSummaryGroupPolicy groupPolicy, out TournamentsWinData winData, out TournamentsPlacesData placesData) {
            // Rows are keyed by the group object itself, so groups that compare equal under its
            // Equals and GetHashCode merge into one row.
            Dictionary<object, TournamentWinningsRow> groupings = new Dictionary<object, TournamentWinningsRow>();

            winData = new TournamentsWinData();
            placesData = new TournamentsPlacesData();
            ReportFilter filter = FilterState.ActiveFilter;
            // A null filter counts as hitting all tournaments, which also means filter is non-null
            // whenever the per-tournament check below runs.
            bool allTournaments = filter?.HitsAllTournaments() ?? true;

            foreach (PlayerTournamentSummary data in summaries.Summaries.Values) {
                if (ct.IsCancellationRequested) {
                    return null;
                }

                // Summaries with no tournament info are skipped entirely.
                TournamentInfo info = tournamentInfoRepo.Get(data.TournamentId);
                if (info == null) {
                    continue;
                }

                if (!allTournaments && !filter.HitsTournament(data, info)) {
                    continue;
                }

                if (!dateRange.Intersects(data.DateStart, data.DateEnd)) {
                    continue;
                }

                Object group = groupPolicy.GetGroup(data, info);
                if (group == null) {
                    continue;
                }

                // A group that carries its own currency makes its row accumulate in that currency;
                // any other group uses the main currency.
                Currencies currency = group is IHasCurrency h ? h.Currency : ConfigCurrencies.I.MainCurrency;

                TournamentWinningsRow row = null;
                // For example, three summaries mapping to the same group give one row with three
                // tournament ids, with their winnings and places added together.
                if (groupings.TryGetValue(group, out row)) {
                    row.TounamentsIds.Add(data.TournamentId);
                    row.WinningsData.Add(data, info, currency);
                    row.PlacesData.AddPlace(data.Place);
                } else {
                    groupings.Add(group, new TournamentWinningsRow {
                        Title = group,
                        TounamentsIds = new List<int> { data.TournamentId },
                        WinningsData = new TournamentsWinData().Add(data, info, currency),
                        PlacesData = new TournamentsPlacesData().AddPlace(data.Place),
                        Currency = currency
                    });
                }

                // Totals include every summary that reached a group, whichever row it went to.
                placesData.AddPlace(data.Place);
                winData.Add(data, info, SummaryCurrency);
            }

            return groupings.Values.ToList();
        }

        private async void ExportAllHandsAsync() {
            // Hand ids from all rows are concatenated and passed to a single export; a null
            // FilterState passes a null filter.
            await new ExportHandsHelper().ExportWithDialog(Rows.SelectMany(x => x.GetHandsIds(this.Psd.ReportData, this.FilterState?.ActiveFilter)), true);
        }

        private async void ExportHandsFromRowAsync(TournamentWinningsRow row) {
            // Nothing is exported when no row is given.
            if (row == null) { return; }
            await new ExportHandsHelper().ExportWithDialog(row.GetHandsIds(this.Psd.ReportData, this.FilterState?.ActiveFilter), true);
        }

        private void showHands(TournamentWinningsRow row) {
            if (row != null) {
                new HandsTabsWindow {
                    // The window gets this row's hand data under the active filter, with players
                    // resolved through Players.
                    DataContext = new HandsTabsViewModel(row.GetReportHandDatas(Psd.ReportData, FilterState?.ActiveFilter).ToList(), new HandList.FirstHitePlayerProvider(Players), Psd, null)
                }.SetOpenInCenterMouse().Show();
            }
        }
    }
}
