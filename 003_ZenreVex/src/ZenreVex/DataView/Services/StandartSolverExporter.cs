/*
 * Turns weighted preflop cells into one text line, writing each cell's weight as a percentage
 * rounded to two places, wrapped around its possible hands as "[w]hands[/w]". Export keeps input
 * order, joins entries with ", " and skips cells whose percentage is almost zero.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using ZenreVex.DataModel;

namespace ZenreVex.DataView.Services
{
	public interface ISolverExporter
	{
		StringBuilder Export(IEnumerable<WeightedPreflopCell> cells);
	}
	
	public class StandartSolverExporter : ISolverExporter
	{
		/// <summary>
		/// Returning null here is how near-zero cells get dropped, because AppendCellWeight ignores
		/// null.
		/// </summary>
		public string ToString(WeightedPreflopCell cell)
		{
			double weight = GetWeight(cell);
			if (weight.IsAlmostZero())
				return null;
			// A weight of 0.5 becomes 50, giving "[50.00]" before the hands and "[/50.00]" after
			// them; invariant culture keeps the dot as separator.
			return $"[{weight.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}]" +
			       $"{cell.Cell.PossibleHands.AggregateToStr(", ")}" +
			       $"[/{weight.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}]";
		}

		public virtual void AppendCellWeight(string cellWeightString, StringBuilder sb)
		{
			if (cellWeightString == null)
				return;
			// The separator goes only before later entries, so the text never starts with a comma.
			if (sb.Length > 0)
				sb.Append(", ");
			sb.Append(cellWeightString);
		}

		public virtual double GetWeight(WeightedPreflopCell cell)
		{
			return (cell.Weight * 100).Rounded(2);
		}

		public virtual StringBuilder Export(IEnumerable<WeightedPreflopCell> cells)
		{
			StringBuilder sb = new StringBuilder();
			foreach (WeightedPreflopCell cell in cells)
			{
				string cellWeightString = ToString(cell);
				AppendCellWeight(cellWeightString, sb);
			}

			return sb;
		}
	}
}
