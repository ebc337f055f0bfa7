/*
 * Orders stats table cells row-major: first by Row, and by Column only when the rows are equal.
 */
namespace ZenreVex.Model.Helpers
{
    public class StatsTableCellComparer : System.Collections.Generic.IComparer<StatsTableCell>
    {
        public int Compare(StatsTableCell x, StatsTableCell y)
        {
            if (x.Row != y.Row)
            {
                return x.Row.CompareTo(y.Row);
            }
            return x.Column.CompareTo(y.Column);
        }
    }
}
