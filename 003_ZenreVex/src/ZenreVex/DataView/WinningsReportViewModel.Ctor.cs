using Common;
using ZenreVex.Common;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace ZenreVex.DataView
{
	public partial class WinningsReportViewModel
	{
		public WinningsReportViewModel( ReportTypes type, IReportGroupPolicy reportGroupPolicy, IReportRowTitleConverter reportRowTitleConverter,
			bool isTourney, IPlayersProvider players, ICustomSorter firstColumnSorter, string firstColumnHeader )
			: base( type, isTourney, null )
		{
			m_reportGroupPolicy = reportGroupPolicy;
			IReportRowTitleConverter = reportRowTitleConverter;
			Players = players;
			FirstColumnSorter = firstColumnSorter;
			FirstColumnHeader = firstColumnHeader;
			Rows = new ObservableCollection<WinningsReportRow>();
			RowsView = new ListCollectionView( Rows ) { CustomSort = firstColumnSorter };
			ExportHandsFromRowCommand = new RelayCommand<WinningsReportRow>( ExportHandsFromRowCommand_Execute );
			ShowHandsCommand = new RelayCommand<WinningsReportRow>( ShowHandsCommand_Execute );
		}
	}
}
