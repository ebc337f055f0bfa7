using System.Windows;

using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class CreateTableCommandParameter
    {
        /// <summary>Where to put a new table (x, y) and its size in columns and rows.</summary>
        public CreateTableCommandParameter(double x, double y, int columns, int rows)
        {
            Point = new Point(x, y);
            TableSize = new TableSize(columns, rows);
        }
    }
}
