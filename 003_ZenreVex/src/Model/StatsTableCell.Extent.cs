namespace ZenreVex.Model
{
	public partial class StatsTableCell
	{
		/// <summary>Columns from the table's first one through the cell's last one (the width a table needs to hold the cell).</summary>
		public int Width => Column + ColumnSpan;

		/// <summary>Rows from the table's first one through the cell's last one (the height a table needs to hold the cell).</summary>
		public int Height => Row + RowSpan;
	}
}
