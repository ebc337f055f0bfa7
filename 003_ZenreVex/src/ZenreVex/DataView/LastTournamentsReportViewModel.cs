/*
 * Builds a report of the player's tournaments. Update runs GetRows on a background task while
 * holding a lock on Psd. GetRows keeps the summaries that pass the active filter and overlap the
 * chosen date range. Back on the awaiting context, Update replaces Rows and the totals unless the
 * update was cancelled. Selecting a row builds a HandsTabsViewModel over that tournament's hands,
 * and the export commands gather hand ids from one row or from every row for ExportHandsHelper.
 */
using ClientServerCommon;
using Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.DataView.HandList;
using ZenreVex.Poker;
using Microsoft.Practices.Prism;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;

namespace ZenreVex.DataView
{
	public partial class LastTournamentsReportViewModel : ReportViewModel
	{
		/// <summary>
		/// Dereferenced once per summary in GetRows, so it must be non-null before an Update sees
		/// any summary.
		/// </summary>
		private TournamentInfoRepository tournamentInfoRepository;
		private ObservableCollection<LastTournamentsReportRow> rows;
		private ListCollectionView rowsView;
		private TournamentsWinData summary;
		private Currencies summaryCurrency;
		private int totalRebuysCount;
		private HandsTabsViewModel hands;
		private LastTournamentsReportRow selectedRow;

		public ObservableCollection<LastTournamentsReportRow> Rows
		{
			get { return rows; }
			set
			{
				rows = value;
				RaisePropertyChanged("Rows");
			}
		}

		public ListCollectionView RowsView
		{
			get { return rowsView; }
			set
			{
				rowsView = value;
				RaisePropertyChanged("RowsView");
			}
		}

		public TournamentsWinData Summary
		{
			get { return summary; }
			set
			{
				summary = value;
				RaisePropertyChanged("Summary");
			}
		}

		public Currencies SummaryCurrency
		{
			get { return summaryCurrency; }
			set
			{
				summaryCurrency = value;
				RaisePropertyChanged("SummaryCurrency");
			}
		}

		public int TotalRebuysCount
		{
			get { return totalRebuysCount; }
			set
			{
				totalRebuysCount = value;
				RaisePropertyChanged("TotalRebuysCount");
			}
		}

		public HandsTabsViewModel Hands
		{
			get { return hands; }
			set
			{
				hands = value;
				RaisePropertyChanged("Hands");
			}
		}

		public LastTournamentsReportRow SelectedRow
		{
			get { return selectedRow; }
			set
			{
				selectedRow = value;
				RaisePropertyChanged("SelectedRow");
				// Clearing the selection leaves the previous Hands in place; only a non-null row
				// rebuilds it.
				if (value != null)
				{
					// With no ReportData, handData stays null and the HandsTabsViewModel receives
					// a null list.
					var handData = Psd.ReportData?.TourneysDatas.Where(x => x.TournamentId == value.TournamentInfo.Id);

					Hands = new HandsTabsViewModel(handData?.ToList(), new SingleFocusedPlayerProvider(Psd.Player), Psd, new BigPotPolicyTournaments());
				}
			}
		}

		public ICommand ExportAllHandsCommand
		{
			// Each read of this property creates a new RelayCommand.
			get { return new RelayCommand(ExportAllHands); }
		}

		public RelayCommand<LastTournamentsReportRow> ExportHandsFromRowCommand { get; set; }

		public override async void Update()
		{
			if (Psd?.TournamentSummaries != null)
			{
				IsUpdated = false;
				IsUpdating = true;
				SelectedRow = null;

				// A fresh source per update; cancelling it makes GetRows return null midway, and
				// the check below also catches a cancellation that arrives after GetRows finishes.
				CancellationTokenSource = new CancellationTokenSource();

				TournamentsWinData summary = null;
				int rebuysCount = 0;

				// The out values land in the captured locals inside the task and are read only
				// after the await, once the task has finished.
				List<LastTournamentsReportRow> rowsSource = await Task.Factory.StartNew(() =>
				{
					lock (Psd)
					{
						return GetRows(Psd.TournamentSummaries.GetAllSummaries(), DateRangeDialog.GetModel(), CancellationTokenSource.Token, FilterState.ActiveFilter, out summary, out rebuysCount)?.ToList();
					}
				});

				if (rowsSource != null && !CancellationTokenSource.IsCancellationRequested)
				{
					Rows.Clear();
					Rows.AddRange(rowsSource);

					Summary = summary;
					// Whenever rowsSource is non-null, summary is non-null too, because GetRows
					// assigns it before looping.
					SummaryCurrency = summary.Currency;
					TotalRebuysCount = rebuysCount;
				}

				IsUpdating = false;
				IsUpdated = true;
			}
		}

		private List<LastTournamentsReportRow> GetRows(IEnumerable<PlayerTournamentSummary> summaries, ReportDateRange dateRange, CancellationToken cancelToken, ReportFilter filter, out TournamentsWinData summary, out int rebuysCount)
		{
			var rows = new List<LastTournamentsReportRow>();
			summary = new TournamentsWinData();
			rebuysCount = 0;

			// A null filter counts as hitting everything, and the || short-circuit keeps
			// HitsTournament from being called on it.
			var hitsAllTournaments = filter?.HitsAllTournaments() ?? true;

			foreach (var item in summaries)
			{
				if (cancelToken.IsCancellationRequested)
					return null;

				var tournamentInfo = tournamentInfoRepository.Get(item.TournamentId);

				if (hitsAllTournaments || filter.HitsTournament(item, tournamentInfo))
				{
					if (dateRange.Intersects(item.DateStart, item.DateEnd))
					{
						// Totals are accumulated in the configured main currency.
						summary.Add(item, tournamentInfo, ConfigCurrencies.I.MainCurrency);
						rebuysCount += item.RebuysCount;

						// A null NetWon shows as 0 in its row, but the summary is still added to
						// the totals above.
						var netWon = item.NetWon(tournamentInfo);
						rows.Add(new LastTournamentsReportRow()
						{
							Summary = item,
							TournamentInfo = tournamentInfo,
							Type = TournamentType.FromTournamentInfo(tournamentInfo),
							NetWon = netWon ?? 0
						});
					}
				}
			}

			return rows;
		}

		private async void ExportAllHands()
		{
			// Hand ids are collected from every row currently shown, not only from the selected
			// one.
			await new ExportHandsHelper().ExportWithDialog(Rows.SelectMany(row => GetHandIds(row)), true);
		}

		private async void ExportHandsFromRow(LastTournamentsReportRow row)
		{
			if (row == null)
				return;

			await new ExportHandsHelper().ExportWithDialog(GetHandIds(row), true);
		}

		private IEnumerable<int> GetHandIds(LastTournamentsReportRow row)
		{
			// Filtering the hand data is left to the row; only the HandId of each result is passed
			// on.
			return row.GetReportHandDatas(Psd.ReportData.TourneysDatas).Select(x => x.HandId);
		}
	}
}
