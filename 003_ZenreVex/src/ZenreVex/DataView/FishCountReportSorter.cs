/*
 * Orders winnings report rows numerically by their Title cast to int, in the direction held by
 * SortDirection. Descending order swaps the operands rather than negating the comparison result.
 */
using System;
using System.ComponentModel;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public class FishCountReportSorter : ICustomSorter
    {
        public int Compare(object x, object y)
        {
            int xValue = x.Cast<WinningsReportRow>().Title.Cast<int>();
            int yValue = y.Cast<WinningsReportRow>().Title.Cast<int>();
          
                return SortDirection == ListSortDirection.Ascending ? xValue.CompareTo(yValue) : yValue.CompareTo(xValue);
        }

        public ListSortDirection SortDirection { get; set; }
    }
}
