/*
 * Collects preflop cells whose weighted hand count, taken as a ratio to an average, falls within a
 * range, and keeps a running total of their weighted counts. Hits only tests a cell; Add appends
 * it and updates the total.
 */
using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;

namespace ZenreVex.DataView.Services
{
	public partial class PreflopRangeWeightGroup
	{
		private readonly Range _toAvgRatioRange;
		public List<PreflopCellHandsCountInfo> Cells;
		private double _weightedHandsCount;

		public Range ToAvgRatioRange => _toAvgRatioRange;

		/// <summary>
		/// With no cells this is 0.0 / 0, giving NaN.
		/// </summary>
		public double AverageHandsCount => _weightedHandsCount / Cells.Count;

		public bool Hits(PreflopCellHandsCountInfo cell, double avgWeightedHandsCount)
		{
			// For example, a weighted count of 30 against an average of 20 gives a ratio of 1.5,
			// which must lie in ToAvgRatioRange.
			return ToAvgRatioRange.Contains(cell.WeightedHandsCount / avgWeightedHandsCount, 0);
		}

		public void Add(PreflopCellHandsCountInfo cell)
		{
			Cells.Add(cell);
			_weightedHandsCount += cell.WeightedHandsCount;
		}
	}
}
