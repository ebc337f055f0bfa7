/*
 * Sorts report rows by tournament type, in the order given by TournamentType.CompareTo and flipped
 * for descending.
 */
using System.ComponentModel;
using System.Collections;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public class TournamentTypeSorter : ICustomSorter, IComparer
    {
        public ListSortDirection SortDirection { get; set; }
        public int Compare(object x, object y)
        {
            // Handles both row kinds: winnings rows carry the type as their title, and
            // last-tournament rows carry it in Type.
            var left = x is TournamentWinningsRow ? ((TournamentWinningsRow) x).Title.Cast<TournamentType>() : (x as LastTournamentsReportRow).Type;
            var right = y is TournamentWinningsRow ? ((TournamentWinningsRow) y).Title.Cast<TournamentType>() : (y as LastTournamentsReportRow).Type;
            // Swapping the operands reverses the order without negating the comparison result.
            return SortDirection == ListSortDirection.Ascending ? left.CompareTo(right) : right.CompareTo(left);
        }
    }
}
