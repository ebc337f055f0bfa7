using System.Collections.ObjectModel;
using System.Windows.Data;
using Common;
using ZenreVex.Config;
using ZenreVex.Database;

namespace ZenreVex.DataView
{
	public partial class LastTournamentsReportViewModel
	{
		/// <summary>
		/// The player's tournaments one a row, with the hands of the selected one.
		/// </summary>
		public LastTournamentsReportViewModel()
			: base(ReportTypes.LastTournaments, true, null)
		{
			tournamentInfoRepository = Workflow.Get<TournamentInfoRepository>();
			Rows = new ObservableCollection<LastTournamentsReportRow>();
			RowsView = new ListCollectionView(Rows);
			SummaryCurrency = ConfigCurrencies.I.MainCurrency;
			ExportHandsFromRowCommand = new RelayCommand<LastTournamentsReportRow>(ExportHandsFromRow);
		}
	}
}
