/*
 * Builds a win graph for the graphs report from player statistics, keeping only hands that pass
 * the active filter and the chosen date range. Update reads the filter and dates first, filters
 * and loads the graph on a background task, then publishes it through WinGraph while the busy
 * flags are switched.
 */
namespace ZenreVex.DataView {
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using DataModel;

	public class GraphReportViewModel : ReportViewModel {
		private WinGraphReportViewModel winGraph;

		public WinGraphReportViewModel WinGraph {
			get { return this.winGraph; }
			set {
				this.winGraph = value;
				this.RaisePropertyChanged("WinGraph");
			}
		}

		public GraphReportViewModel(bool isTourney, PlayersStatisticsData psd = null) : base(ReportTypes.Graphs, isTourney, psd) {
		}

		public override async void Update() {
			if (this.Psd != null && Psd.ReportData != null) {
				this.IsUpdated = false;
				this.IsUpdating = true;
				CancellationTokenSource = new CancellationTokenSource();

				var reportFilter = FilterState.ActiveFilter;
				// With no filter, or one that matches every hand, the helper stays null and the
				// per-hand check is skipped. Tourneys test the whole filter; cash tests only its
				// hand-data part.
				bool isFilterHitsAllHands = reportFilter == null || (IsTourney ?  reportFilter.HitsAllHands() : reportFilter.ReportHandDataFilter.HitsAllHands());
				var reportFilterHelper = isFilterHitsAllHands ? null : new ReportFilterHelper(reportFilter, IsTourney, this.Psd);
				var dateRange = this.DateRangeDialog.GetModel();

				var winGraph = await Task.Factory.StartNew(() => {
					PlayersStatisticsData psd = this.Psd;
					List<ReportHandData> filteredHandDatas;
					// The lock guards the sorted set while it is enumerated. The matches are
					// copied to a list, so graph loading runs outside the lock.
					lock (psd) {
						SortedSet<ReportHandData> ReportHandDatas = IsTourney ? Psd.ReportData.TourneysDatas : this.Psd.ReportData.CashDatas;
						filteredHandDatas = ReportHandDatas.Where(x => (isFilterHitsAllHands || reportFilterHelper.ProcessReportHandData(x)) && dateRange.Hits(x.Date)).ToList();
					}

					WinGraphReportViewModel winGraphReportViewModel = new WinGraphReportViewModel(filteredHandDatas, IsTourney);
					winGraphReportViewModel.Load();

					return winGraphReportViewModel;
				});

				// The flags change only after the new graph is set.
				this.WinGraph = winGraph;
				this.IsUpdating = false;
				this.IsUpdated = true;
			}
		}
	}
}
