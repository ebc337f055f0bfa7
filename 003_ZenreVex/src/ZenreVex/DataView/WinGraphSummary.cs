/*
 * Data holders for a winnings graph: period and totals for the summary, grid lines, points and
 * amount range to draw, and a point type whose values can be rescaled.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using System;
using System.Collections.Generic;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
	public class WinGraphSummary
	{
		public DateTime DateStarts { get; set; }
		public DateTime DateEnds { get; set; }
		public TimeSpan TimePlayed { get; set; }
		public int HandsCount { get; set; }
		public int? HandsPerHour { get; set; }
		public double NetWon { get; set; }
		public double EvNetWon { get; set; }
		public double WinRateBb100 { get; set; }
		public double? TablesCountAverage { get; set; }
		public AmountUnits AmountUnits { get; set; }
	}

	public class WinGraphViewData
	{
		public List<GraphGridLineData> VerticalGridLines;
		public List<GraphGridLineData> HorizontalGridLines;
		public List<WinGraphPoint> WinGraphPoints;
		/// <summary>
		/// Unlike the list fields, AmountRange is created up front, so a new instance starts with a
		/// range rather than null.
		/// </summary>
		public Range AmountRange = new Range();
		public int HandsCount;
	}

	public struct WinGraphPoint
	{
		public double X;
		public double AmountWon;
		public double AmountWonAtSd;
		public double AmountWonWithoutSd;
		public double AllinEv;

		/// <summary>
		/// Returns a scaled copy and leaves this point as it is: X is multiplied by mX and all four
		/// amount series by mY, so mX = 2 and mY = 0.5 turn X 10 and AmountWon 40 into 20 and 20.
		/// </summary>
		public WinGraphPoint Scale(double mX, double mY)
		{
			return new WinGraphPoint
			{
				X = X * mX,
				AmountWon = AmountWon * mY,
				AmountWonAtSd = AmountWonAtSd * mY,
				AmountWonWithoutSd = AmountWonWithoutSd * mY,
				AllinEv = AllinEv * mY,
			};
		}
	}
}
