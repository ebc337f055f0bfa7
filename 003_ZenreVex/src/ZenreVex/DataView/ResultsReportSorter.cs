/*
 * Orders winnings report rows by their ReportGameType title, comparing big blind amount, then
 * table size, then the no-limit, pot-limit, limit, zoom and cap flags in turn.
 */
using System.ComponentModel;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
	public class ResultsReportSorter : ICustomSorter
	{
		public int Compare(object x, object y)
		{
			var a = x.Cast<WinningsReportRow>().Title.Cast<ReportGameType>();
			var b = y.Cast<WinningsReportRow>().Title.Cast<ReportGameType>();

			// The sign multiplier is 1 for ascending and -1 for descending, which flips every
			// result below.
			var ints = SortDirection == ListSortDirection.Ascending ? 1 : -1;

			if (a.BBAmount != b.BBAmount)
				return a.BBAmount > b.BBAmount ? ints : -ints;

			if (a.TableSize != b.TableSize)
				return a.TableSize > b.TableSize ? ints : -ints;

			// When ascending, a row whose flag is set sorts after one without it, because the
			// method returns 1.
			if (a.IsNoLimit != b.IsNoLimit)
			{
				if (a.IsNoLimit)
					return ints;
				return -ints;
			}

			if (a.IsPotLimit != b.IsPotLimit)
			{
				if (a.IsPotLimit)
					return ints;
				return -ints;
			}

			if (a.IsLimit != b.IsLimit)
			{
				if (a.IsLimit)
					return ints;
				return -ints;
			}

			if (a.IsZoom != b.IsZoom)
			{
				if (a.IsZoom)
					return ints;
				return -ints;
			}

			if (a.IsCap != b.IsCap)
				return a.IsCap ? ints : -ints;

			return 0;
		}

		public ListSortDirection SortDirection { get; set; }
	}
}
