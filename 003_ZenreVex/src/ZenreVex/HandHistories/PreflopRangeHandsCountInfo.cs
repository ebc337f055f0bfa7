/*
 * Summarizes hand counts per preflop cell. The constructor works out, once, whether any cell has
 * hands and what the average weighted count is.
 */
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Poker.Entities;

namespace ZenreVex.DataModel
{
    public partial class PreflopCellHandsCountInfo
    {
        public int HandsCount;
        public PreflopRangeCellHoldem Cell;
        private readonly double weightedHandsCount;
        public bool HasHands => HandsCount > 0;
        public double WeightedHandsCount => weightedHandsCount;

        public override string ToString() => $"{Cell}: {HandsCount}";
    }

    public class PreflopRangeHandsCountInfo
    {
        public List<PreflopCellHandsCountInfo> Cells;
        private readonly bool isEmpty;
        private readonly double averageWeightedCellCount;

        public bool IsEmpty => isEmpty;

        public PreflopRangeHandsCountInfo(List<PreflopCellHandsCountInfo> cells)
        {
            Cells = cells;
            // Sums only cells that have hands but divides by the count of all cells, so empty
            // cells pull the average down: weights 4 and 2 over four cells give 1.5. An empty list
            // gives 0 divided by 0, which is NaN, and IsEmpty is then true.
            averageWeightedCellCount = cells.Where(x => x.HasHands).Sum(x => x.WeightedHandsCount) / cells.Count;
            isEmpty = cells.All(x => !x.HasHands);
        }

        public double AverageWeightedCellCount => averageWeightedCellCount;
    }
}
