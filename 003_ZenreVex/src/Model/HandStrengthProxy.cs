/*
 * Holds hand-strength cells keyed by string, with an optional expression text and a single-cell
 * flag; no logic.
 */
using System.Collections.Generic;

namespace ZenreVex.Model
{
	public class HandStrengthProxy
	{
		/// <summary>
		/// Default comparer makes keys case-sensitive and ordinal; a duplicate key on Add throws.
		/// </summary>
		public Dictionary<string, HandStrengthCardCell> Cells = new Dictionary<string, HandStrengthCardCell>();
		public string Exression = null;
		public bool IsSingleCellExpression = false;
	}
}
