using ZenreVex.Model;

namespace ZenreVex.DataView
{
	public partial class ExpressionStatCellContentViewLogical
	{
		public ExpressionStatCellContentViewLogical(StatCellContent<ExpressionStat> cellContent, StatisticsViewData data, StatisticsViewContext viewContext)
		{
			this.cellContent = cellContent;
			this.data = data;
			this.viewContext = viewContext;
			HorizontalAlignment = cellContent.HorizontalAlignment;
			VerticalAlignment = cellContent.VerticalAlignment;
			Update();
		}
	}
}
