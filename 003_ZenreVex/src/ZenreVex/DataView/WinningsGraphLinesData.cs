/*
 * Groups the line data for each winnings series on the graph, with one field per series.
 */
namespace ZenreVex.DataView
{
	public class WinningsGraphLinesData
	{
		public GraphLineData AmountWonData;
		public GraphLineData AmountWonWithoutSDData;
		public GraphLineData AmountWonAtSDData;
		public GraphLineData AllinEvData;
		public GraphLineData AmountWonAndRakebackData;
	}
}
