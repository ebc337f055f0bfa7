/*
 * Orders winnings report rows by their Title read as a Positions value, with lower positions first
 * when ascending and the order reversed otherwise.
 */
using System.ComponentModel;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public class PositionsReportSorter : ICustomSorter
	{
		public int Compare(object x, object y)
		{
			var a = x.Cast<WinningsReportRow>().Title.Cast<Positions>();
			var b = y.Cast<WinningsReportRow>().Title.Cast<Positions>();

			// Equal positions must return 0 so that ties stay consistent in both directions.
			if (a == b)
				return 0;

			if (SortDirection == ListSortDirection.Ascending)
				return a <= b ? -1 : 1;

			return a > b ? -1 : 1;
		}

		public ListSortDirection SortDirection { get; set; }
	}
}
