/*
 * Builds a winnings report with one row per number of tables that were active when each hand was
 * played. Hands in the date range are deduplicated by id, and a map from table name to the time of
 * its last hand estimates how many tables were open. The active filter then decides which hands
 * are added to a row and to the summary.
 */
using Common;
using ZenreVex.Common;
using System;
using System.Collections.Generic;
using ZenreVex.Config;
using ZenreVex.DataModel;
using System.Linq;
using System.Threading;

namespace ZenreVex.DataView
{
	public class MultiTableReportViewModel : WinningsReportViewModel
	{
		public MultiTableReportViewModel(bool isTourney, IPlayersProvider players)
			: base(ReportTypes.MultiTable, null, null, isTourney, players, null, null)
		{
		}

		protected override List<WinningsReportRow> GetRows(PlayerReportData playerReportData, CancellationToken cancellationToken, ReportDateRange dateRange, IReportGroupPolicy reportGroupPolicy, out WinningsData summary)
		{
			summary = new WinningsData(IsTourney, ConfigCurrencies.I.MainCurrency);

			HashSet<long> uniqueHands = new HashSet<long>();
			Dictionary<int, WinningsReportRow> rows = new Dictionary<int, WinningsReportRow>();

			ReportFilter filter = FilterState.ActiveFilter;
			// For tournaments the whole filter is checked, for cash games only its hand-data part;
			// if no filter is set or it matches all hands, no helper is built and every hand
			// passes.
			bool reportFilterIsAllHands = filter == null || (IsTourney ? filter.HitsAllHands() : filter.ReportHandDataFilter.HitsAllHands());
			ReportFilterHelper reportFilterHelper = reportFilterIsAllHands ? null : new ReportFilterHelper(filter, IsTourney, Psd);

			var activeTables = new Dictionary<string, DateTime>();

			foreach (ReportHandData data in (IsTourney ? playerReportData.TourneysDatas : playerReportData.CashDatas).Where(x => dateRange.Hits(x.Date)))
			{
				// When cancelled, the method returns null rather than partial rows.
				if (CancellationTokenSource.IsCancellationRequested)
					return null;

				if (uniqueHands.Contains(data.HandId))
					continue;

				uniqueHands.Add(data.HandId);
				activeTables.AddOrSet(data.TableNameMask, data.Date);

				// Stale tables are collected first and removed after the loop, because removing
				// entries while enumerating the dictionary would throw.
				List<string> toRemove = new List<string>(); 
				foreach (var kvp in activeTables)
				{
					// The current hand's table was just stamped with this date, so its gap is zero
					// and it is never removed, which keeps tablesCount at least one.
					if (data.Date - kvp.Value > HandsFlowHelper.MaxHandInterval)
						toRemove.Add(kvp.Key);
				}

				toRemove.ForEach(x => activeTables.Remove(x));


				int tablesCount = activeTables.Count;

				// Filtering happens after table tracking, so hands that are filtered out still
				// count toward how many tables were open.
				if (!reportFilterIsAllHands && !reportFilterHelper.ProcessReportHandData(data))
					continue;

				WinningsReportRow row;
				if (!rows.TryGetValue(tablesCount, out row))
				{
					rows.Add(tablesCount, new WinningsReportRow
					{
						Title = tablesCount,
						ReportHandDatas = new List<ReportHandData>() { data },
						WinningsData = new WinningsData(data)
					});
				}
				else
				{
					row.WinningsData.Add(data);
					row.ReportHandDatas.Add(data);
				}

				summary.Add(data);
			}

			return rows.Values.ToList();
		}
	}
}
