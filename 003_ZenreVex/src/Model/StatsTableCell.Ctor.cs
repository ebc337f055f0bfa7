using ZenreVex.Common;

namespace ZenreVex.Model
{
	public partial class StatsTableCell
	{
		/// <summary>A cell spanning one column and one row, with no border thickness and no padding.</summary>
		public StatsTableCell()
		{
			RowSpan = 1;
			ColumnSpan = 1;
			BorderThickness = new SerializableThickness();
			Padding = new SerializableThickness();
		}

		public StatsTableCell(int column, int row, ProtoObject content)
			: this()
		{
			Column = column;
			Row = row;
			Content = content;
		}
	}
}
