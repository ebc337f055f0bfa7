/*
 * Turns weighted preflop cells into one line of text in which cells with the same weight, rounded
 * to a whole percent, share a bracketed block.
 */
using Common;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZenreVex.Common;
using ZenreVex.DataModel;

namespace ZenreVex.DataView.Services
{
    public class CrevSolverExporter : ISolverExporter
    {
        public int GetWeight(WeightedPreflopCell cell)
        {
            // The fraction is scaled to a percent and rounded to zero decimals, so a weight of
            // 0.333 gives 33.
            return (int)(cell.Weight * 100d).Rounded(0);
        }

        public StringBuilder Export(IEnumerable<WeightedPreflopCell> cells)
        {
            var values = new Dictionary<int, List<WeightedPreflopCell>>();
            foreach (var cell in cells)
            {
                // Cells are grouped by rounded weight, so weights of 0.331 and 0.334 both land in
                // group 33.
                values.AddOrAddToList(GetWeight(cell), cell);
            }
            var content = new StringBuilder();
            foreach (var kvp in values)
            {
                if (content.Length > 0)
                {
                    content.Append(", ");
                }
                // Each block looks like "[33]hands[/33]", listing every possible hand of each
                // cell, separated by ", ". Blocks are also joined by ", " and appear in Dictionary
                // enumeration order.
                content.Append(string.Format("[{0}]{1}[/{2}]", kvp.Key, kvp.Value.AggregateToStr(x => x.Cell.PossibleHands.AggregateToStr(", "), ", "), kvp.Key));
            }
            return content;
        }
    }
}
