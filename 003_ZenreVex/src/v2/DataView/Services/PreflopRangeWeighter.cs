/*
 * Sorts a range's cells into groups by the ratio of each cell's weighted hands count to the
 * range's average, then weights every cell relative to the first non-empty group. Groups come from
 * the constructor's ratio ranges in sorted order. Each enumeration rebuilds them empty, fills
 * them, yields the top group's cells at 1.0 and then the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView.Services
{
	public interface IPreflopRangeWeighter
	{
		IEnumerable<WeightedPreflopCell> WeightPreflopCells(PreflopRangeHandsCountInfo range);
	}
	
	public class PreflopRangeWeighter : IPreflopRangeWeighter
	{
		private readonly List<PreflopRangeWeightGroup> _weightGroups;

		public PreflopRangeWeighter(List<Range> toAvgCountRatios)
		{
			_weightGroups = toAvgCountRatios.Select(x => new PreflopRangeWeightGroup(x)).ToList();
			_weightGroups.SortBy(x => -x.ToAvgRatioRange.Left);
		}

		public IEnumerable<WeightedPreflopCell> WeightPreflopCells(PreflopRangeHandsCountInfo range)
		{
			if (range.IsEmpty)
				yield break;
			// Fresh groups with the same ranges and order stop cells from an earlier call from
			// piling up in the shared list.
			List<Range> ratioRanges = _weightGroups.Select(x => x.ToAvgRatioRange).ToList();
			_weightGroups.Clear();
			_weightGroups.AddRange(ratioRanges.Select(x => new PreflopRangeWeightGroup(x)));
			foreach (PreflopCellHandsCountInfo cell in range.Cells)
			{
				// The first group in sorted order whose Hits check passes takes the cell; if none
				// does, the group whose range lies nearest the cell's ratio takes it.
				var group = _weightGroups.FirstOrDefault(x => x.Hits(cell, range.AverageWeightedCellCount));
				if (group != null)
					group.Add(cell);
				else
					_weightGroups.WithMinValue(x => x.ToAvgRatioRange.AbsDistanceTo(cell.WeightedHandsCount / range.AverageWeightedCellCount)).Add(cell);
			}
			PreflopRangeWeightGroup topWeightGroup = _weightGroups.FirstOrDefault(x => x.AverageHandsCount > 0);
			if(topWeightGroup == null)
				throw new InvalidOperationException("Top Group can't be null");
			foreach (PreflopCellHandsCountInfo cell in topWeightGroup.Cells)
			{
				yield return new WeightedPreflopCell { Cell = cell.Cell, Weight = 1.0 };
			}
			foreach (PreflopRangeWeightGroup weightGroup in _weightGroups.NotEqual(topWeightGroup))
			{
				foreach (PreflopCellHandsCountInfo cell in weightGroup.Cells)
				{
					// With a top-group average of 10 and a group average of 5, this group's cells
					// get weight 0.5.
					yield return new WeightedPreflopCell { Cell = cell.Cell, Weight = weightGroup.AverageHandsCount / topWeightGroup.AverageHandsCount };
				}
			}
		}
	}
}
