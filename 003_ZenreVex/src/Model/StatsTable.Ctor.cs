using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Model
{
	public partial class StatsTable
	{
		public StatsTable()
		{
			Cells = new List<StatsTableCell>();
		}

		public StatsTable(int columnCount, int rowCount, IEnumerable<StatsTableCell> cells)
		{
			ColumnCount = columnCount;
			RowCount = rowCount;
			Cells = cells.ToList();
		}

		/// <summary>A table whose every place holds an empty text cell.</summary>
		public StatsTable(int columnCount, int rowCount)
			: this(columnCount, rowCount, Enumerable.Range(0, rowCount).SelectMany(row => Enumerable.Range(0, columnCount)
				.Select(column => new StatsTableCell(column, row, new TextCellContent()))))
		{
		}
	}
}
