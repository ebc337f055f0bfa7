/*
 * Plain data for drawing a tournament winnings graph: grid lines in both directions, plotted
 * points, the amount range and the tournament count.
 */
using System.Collections.Generic;
using System.Windows;
using ZenreVex.Common;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
	public class TournamentWinningsGraphViewData
	{
		public List<GraphGridLineData> VerticalGridLines;
		public List<GraphGridLineData> HorizontalGridLines;
		public List<Point> Points;
		public Range AmountRange;
		public int TournamensCount;
	}
}
