/*
 * Orders report rows by the lower bound of their Range titles. For descending order it swaps the
 * operands, so one comparison serves both directions.
 */
using System;
using System.ComponentModel;
using Common;
using ZenreVex.Common;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
	public class StacksizeReportSorter : ICustomSorter
	{
		public ListSortDirection SortDirection { get; set; }

		public int Compare(object x, object y)
		{
			Range left, right;
			if (SortDirection == ListSortDirection.Ascending)
			{
				left = x.Cast<WinningsReportRow>().Title.Cast<Range>();
				right = y.Cast<WinningsReportRow>().Title.Cast<Range>();
			}
			else
			{
				left = y.Cast<WinningsReportRow>().Title.Cast<Range>();
				right = x.Cast<WinningsReportRow>().Title.Cast<Range>();
			}

			// Right bounds are ignored, so rows with the same Left bound compare equal.
			return left.Left.CompareTo(right.Left);
		}
	}
}
