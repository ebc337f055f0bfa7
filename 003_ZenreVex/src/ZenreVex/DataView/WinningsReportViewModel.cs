/*
 * Builds a winnings report by grouping the player's cash or tournament hand records into rows
 * chosen by a grouping policy, and keeps a running total over every grouped hand. Update runs the
 * grouping on a worker task while holding a lock on Psd, then refills Rows and sets Summary once
 * that task finishes. Selecting a row builds and loads a graph from that row's hands. The commands
 * export hands from one row or from all rows, or open them in a window.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using Microsoft.Practices.Prism;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace ZenreVex.DataView
{
	public partial class WinningsReportViewModel : ReportViewModel
	{
		#region PublicProperties
		
		public ICustomSorter FirstColumnSorter { get; set; }
		public IPlayersProvider Players { get; set; }
		public string FirstColumnHeader { get; set; }
		public ObservableCollection<WinningsReportRow> Rows
		{
			get
			{
				return m_rows;
			}
			set
			{
				m_rows = value;
				RaisePropertyChanged( "Rows" );
			}
		}
		public ListCollectionView RowsView
		{
			get
			{
				return m_rowsView;
			}
			set
			{
				m_rowsView = value;
				RaisePropertyChanged( "RowsView" );
			}
		}
		public WinningsData Summary
		{
			get
			{
				return m_summary;
			}
			set
			{
				m_summary = value;
				RaisePropertyChanged( "Summary" );
			}
		}
		public IReportRowTitleConverter IReportRowTitleConverter
		{
			get
			{
				return m_reportRowTitleConverter;
			}
			set
			{
				m_reportRowTitleConverter = value;
				RaisePropertyChanged( "IReportRowTitleConverter" );
			}
		}
		public WinningsReportRow SelectedRow
		{
			get
			{
				return m_selectedRow;
			}
			set
			{
				// The comparison is taken before the assignment, so a graph is rebuilt only when a
				// different, non-null row is chosen; setting null clears the selection without
				// building a graph.
				bool changed = m_selectedRow != value;
				m_selectedRow = value;
				RaisePropertyChanged( "SelectedRow" );

				if( changed && value != null )
					UpdateSelectedRow( value );
			}
		}
		public WinGraphReportViewModel SelectedRowGraph 
		{
			get 
			{
				return m_selectedRowGraph;
			}
			set 
			{
				m_selectedRowGraph = value;
				RaisePropertyChanged( "SelectedRowGraph" );
			}
		}
		public ICommand ExportAllHandsCommand
		{
			get
			{
				// Each read of this property creates a new RelayCommand instance.
				return new RelayCommand( ExportAllHandsCommand_Execute );
			}
		}
		public RelayCommand<WinningsReportRow> ExportHandsFromRowCommand { get; set; }
		public RelayCommand<WinningsReportRow> ShowHandsCommand { get; set; }
		#endregion

		/// <summary>
		/// Passed to GetRows to decide which row each hand joins; being readonly, it is fixed once
		/// the object is constructed.
		/// </summary>
		private readonly IReportGroupPolicy m_reportGroupPolicy;
		private ObservableCollection<WinningsReportRow> m_rows;
		private ListCollectionView m_rowsView;
		private WinningsData m_summary;
		private IReportRowTitleConverter m_reportRowTitleConverter;
		private WinningsReportRow m_selectedRow;
		private WinGraphReportViewModel m_selectedRowGraph;

		public override async void Update()
		{
			if( Psd == null || Psd.ReportData == null )
				return;

			IsUpdated = false;
			IsUpdating = true;
			// The graph and selection are cleared before the rows are rebuilt, so neither keeps
			// pointing at a row that is about to be removed.
			SelectedRowGraph = null;
			SelectedRow = null;

			// A new token source is made for each run, and GetRows checks its token before each
			// hand.
			CancellationTokenSource = new CancellationTokenSource();

			WinningsData summary = null;
			
			List<WinningsReportRow> rows =
				await Task.Factory.StartNew( () =>
				{
					lock( Psd )
					{
						return GetRows( Psd.ReportData, CancellationTokenSource.Token,
							DateRangeDialog.GetModel(), m_reportGroupPolicy, out summary );
					}
				} );

			// A null result means the run was cancelled, so the previous rows and summary stay in
			// place, though IsUpdated is still set true.
			if( rows != null )
			{
				Rows.Clear();
				Rows.AddRange( rows );
				Summary = summary;
			}

			IsUpdating = false;
			IsUpdated = true;
		}

		private async void UpdateSelectedRow( WinningsReportRow row )
		{
			// The graph is assigned before it loads, so bindings see the new object straight away.
			SelectedRowGraph = new WinGraphReportViewModel( row.ReportHandDatas, IsTourney );
			await SelectedRowGraph.LoadAsync();
		}

		protected virtual List<WinningsReportRow> GetRows( PlayerReportData playerReportData, CancellationToken cancellationToken,
			ReportDateRange dateRange, IReportGroupPolicy reportGroupPolicy, out WinningsData summary )
		{

			// Rows are merged by key equality of the policy's group objects: hands with groups A,
			// B, A give two rows, and row A holds two hands.
			Dictionary<object, WinningsReportRow> row_to_rrow = new Dictionary<object, WinningsReportRow>();

			summary = new WinningsData( IsTourney, ConfigCurrencies.I.MainCurrency );
			ReportFilter filter = FilterState.ActiveFilter;

			// When the filter matches every hand, no helper is created; the short-circuit on the
			// later test means the null helper is never used.
			bool hitsAllHands = filter == null || ( IsTourney ? filter.HitsAllHands() : filter.ReportHandDataFilter.HitsAllHands() );

			ReportFilterHelper reportFilterHelper = (hitsAllHands ? null : new ReportFilterHelper( filter, IsTourney, Psd ));


			lock( playerReportData.LockObject )
			{
				foreach( ReportHandData reportHandData in IsTourney ? playerReportData.TourneysDatas
					: playerReportData.CashDatas )
				{
					if( cancellationToken.IsCancellationRequested )
						return null;

					if( hitsAllHands || reportFilterHelper.ProcessReportHandData( reportHandData ) )
					{
						if( dateRange.Hits( reportHandData.Date ) )
						{
							object group = reportGroupPolicy.GetGroup( reportHandData );

							// Hands whose group is null are left out of both the rows and the
							// summary.
							if( group != null )
							{
								WinningsReportRow rrow;
								if( row_to_rrow.TryGetValue( group, out rrow ) )
								{
									rrow.WinningsData.Add( reportHandData );
									rrow.ReportHandDatas.Add( reportHandData );
								}
								else
								{
									// The first hand of a group seeds the row's totals through the
									// constructor, and later hands are added to it.
									row_to_rrow.Add( group,
										new WinningsReportRow()
											{
												Title = group,
												WinningsData = new WinningsData( reportHandData ),
												ReportHandDatas = new List<ReportHandData> { reportHandData }
											} );
								}
								summary.Add( reportHandData );
							}

						}
					}
				}
			}

			// No sorting is done here, so row order follows the dictionary's enumeration.
			return row_to_rrow.Values.ToList();
		}

		private async void ExportAllHandsCommand_Execute()
		{
			ExportHandsHelper helper =
				new ExportHandsHelper();

			await helper.ExportWithDialog(
				Rows.SelectMany( x => x.ReportHandDatas.Select( y => y.HandId ) ).ToList(),
				true );
		}

		private async void ExportHandsFromRowCommand_Execute( WinningsReportRow row )
		{
			if( row == null )
				return;

			ExportHandsHelper helper =
				new ExportHandsHelper();


			await helper.ExportWithDialog( row.ReportHandDatas.Select( x => x.HandId ).ToList(),
				true );

			

		}

		private void ShowHandsCommand_Execute( WinningsReportRow row )
		{
			if( row == null )
				return;

			// The window is positioned relative to the mouse and shown without blocking.
			HandsTabsWindow w = WindowPositionHelper.SetOpenInCenterMouse(
				new HandsTabsWindow
				{
					DataContext = new HandsTabsViewModel( row.ReportHandDatas,
						new HandList.FirstHitePlayerProvider( Players ), Psd, null )
				} );

			w.Show();
		}
	}
}
