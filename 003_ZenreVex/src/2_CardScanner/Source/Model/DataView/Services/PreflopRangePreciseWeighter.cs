/*
 * Weights preflop cells against the cell with the most weighted hands, yielding that cell first
 * with weight 1 and then every cell, itself included, with its count divided by that maximum.
 */
using System.Collections.Generic;
using Common;
using Gurock.SmartInspect;
using ZenreVex.DataModel;

namespace ZenreVex.DataView.Services
{
    public class PreflopRangePreciseWeighter : IPreflopRangeWeighter
    {
        /// <summary>
        /// Weight preflop cells
        /// </summary>
        /// <returns>Max weight is 1</returns>
        public IEnumerable<WeightedPreflopCell> WeightPreflopCells(PreflopRangeHandsCountInfo range)
        {        
            // The largest count found here is the divisor for every ratio below.
            var maxCell = range.Cells.WithMaxValue(x=>x.WeightedHandsCount);
            yield return new WeightedPreflopCell(maxCell.Cell, 1);

            foreach (var preflopCellHandsCountInfo in range.Cells)
            {
                // A cell's weight is its count over the maximum.
                yield return new WeightedPreflopCell(preflopCellHandsCountInfo.Cell,
                    preflopCellHandsCountInfo.WeightedHandsCount/maxCell.WeightedHandsCount);
            }
        }        
    }    
}
