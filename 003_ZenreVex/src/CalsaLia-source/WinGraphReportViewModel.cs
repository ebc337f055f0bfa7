/*
 * Builds a win-graph view model over a fixed list of hand records, using graph options stored per
 * cash or tournament mode. Load computes the graph and its summary from the current options and
 * signals each change through property notifications. Any change to the options triggers a
 * background reload. If at least one graph is still shown, the options are saved and
 * ReloadRequested is raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Properties;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
    using Poker = ZenreVex.Properties.Poker;

    public class WinGraphReportViewModel: ObservableObject, IRequireLoad
    {
        public WinGraphReportViewModel(List<ReportHandData> graphPointDatas, bool isTourneysGraph)
        {
            // IsLoading starts as true, so a bound loading view stays busy until the first Load
            // finishes.
            IsLoading = true;
            IsSummaryVisible = true;

            if (graphPointDatas == null)
                throw new ArgumentNullException(nameof(graphPointDatas));

            _graphPointDatas = graphPointDatas;
            _isTourneysGraph = isTourneysGraph;

            WinGraphOptions = new WinGraphOptionsViewModel(ConfigWinGraphOptions.I.GetOptions(isTourneysGraph), isTourneysGraph, true, null);

            WinGraphOptions.PropertyChanged += WinGraphOptionsOnPropertyChanged;
        }

        public event Action ReloadRequested;

        public object SummaryDetails
        {
            get => _summaryDetails;
            set
            {
                _summaryDetails = value;

                RaisePropertyChanged(nameof(SummaryDetails));
            }
        }

        /// <summary>
        /// Takes a snapshot of the options before reloading, and saves and requests a reload using
        /// that snapshot. An options state that shows no graph is still drawn, but it is neither
        /// saved nor announced.
        /// </summary>
        private async void WinGraphOptionsOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var options = WinGraphOptions.GetModel();

            await LoadAsync();

            if (options.IsAnyGraphShown())
            {
                ConfigWinGraphOptions.I.SetOptions(options, _isTourneysGraph).Save();

                ReloadRequested?.Invoke();
            }
        }

        private static WinGraphViewModel GetGraph(WinGraphOptions winGraph, List<ReportHandData> graphPointDatas, out WinGraphSummary summary)
        {
            var winGraphData = WinGraphHelper.GetWinGraphViewData(graphPointDatas, winGraph, out summary, 1000);

            // Amounts in big blinds or chips use the computed range as it is. Every other unit has
            // its range passed through Divide(100).
            return new WinGraphViewModel(winGraphData.WinGraphPoints, winGraphData.VerticalGridLines, winGraphData.HorizontalGridLines, Poker.Hand, winGraph.AmountUnits.ToAbbreviation(), new Range(0, winGraphData.HandsCount),
                                            winGraph.AmountUnits == AmountUnits.BigBlind || winGraph.AmountUnits == AmountUnits.Chip ? winGraphData.AmountRange : winGraphData.AmountRange.Divide(100), winGraph);
        }

        /// <summary>
        /// Runs Load on a thread-pool task, so the Graph, SummaryDetails and IsLoading
        /// notifications are raised from that thread and not from the UI thread.
        /// </summary>
        public async Task LoadAsync()
        {
            await Task.Factory.StartNew(Load);
        }

        public void Load()
        {
            IsLoading = true;

            Graph = GetGraph(WinGraphOptions.GetModel(), _graphPointDatas, out var summary);
            SummaryDetails = summary;

            IsLoading = false;
        }

        /// <summary>
        /// Reload runs synchronously on the caller's thread, unlike LoadAsync.
        /// </summary>
        public void Reload()
        {
            Load();
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;

                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        /// <summary>
        /// A plain auto-property: changing it after binding raises no change notification.
        /// </summary>
        public bool IsSummaryVisible { get; set; }

        public WinGraphOptionsViewModel WinGraphOptions { get; set; }

        public WinGraphViewModel Graph
        {
            get => _graph;
            set
            {
                _graph = value;

                RaisePropertyChanged(nameof(Graph));
            }
        }

        private readonly List<ReportHandData> _graphPointDatas;
        private readonly bool _isTourneysGraph;

        private object _summaryDetails;
        private bool _isLoading;
        private WinGraphViewModel _graph;
    }
}
