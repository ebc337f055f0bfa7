/*
 * Converts comma-separated preflop range strings into a 169-flag array, compares such arrays, and
 * expands one cell into its concrete two-card strings. Cell numbers come from
 * PreflopDiagramHelper, which maps tokens and abbreviations to cells; pairs sit on the diagonal of
 * a 13×13 grid.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenreVex.DataView;

namespace ZenreVex.Poker
{
	public class PreflopRangeHelper
	{
		/// <summary>
		/// Suit order used for every generated hand; the combination counts below assume four
		/// distinct chars.
		/// </summary>
		public static List<char> Suits = new List<char>() { 's', 'c', 'h', 'd' };

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsRangeContainsCell(bool[] preflopRange, int cellNmb)
		{
			return preflopRange[cellNmb];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool[] ParsePreflopRange(string rangeString)
		{
			// One flag per grid cell; a token repeated in the string just sets the same flag
			// again.
			var result = new bool[169];

			var ranges = rangeString.Split(',');

			foreach (var t in ranges)
			{
				// Skips empty pieces, such as the one after a trailing comma in "AA,KK,".
				if (string.IsNullOrWhiteSpace(t))
					continue;

				result[PreflopDiagramHelper.GetCellNmbFromAJs(t)] = true;
			}

			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool AreRangesEqual(bool[] preflopRange1, bool[] preflopRange2)
		{
			// True when exactly one is null; two nulls count as equal.
			if (preflopRange1 == null ^ preflopRange2 == null)
				return false;

			if (preflopRange1 == null)
				return true;

			for (int i = 0; i < 169; i++)
			{
				if (preflopRange1[i] != preflopRange2[i])
					return false;
			}

			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<int> EnumeratePairCellNumbers()
		{
			// Diagonal cells: 0, 14, 28, … 168.
			for (int i = 0; i < 13; i++)
				yield return i * 13 + i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<string> GetPossibleStartingHands(int cellNmb)
		{
			var cellAbbr = ZenreVex.DataView.PreflopDiagramHelper.ToPreflopCellAbbr(cellNmb);
			var firstChar = cellAbbr[0];
			var secondChar = cellAbbr[1];

			if (cellAbbr.Length == 3 && cellAbbr[2] == 's')
			{
				foreach (var s in Suits)
				{
					yield return new string(new[] { firstChar, s, secondChar, s });
				}
			}

			else if (firstChar == secondChar)
			{
				for (int i = 0; i < Suits.Count; i++)
				{
					// j starts past i so each unordered suit pair appears once, giving 6 pair
					// combos.
					for (int j = i + 1; j < Suits.Count; j++)
					{
						yield return new string(new[] { firstChar, Suits[i], secondChar, Suits[j] });
					}
				}
			}
			else
			{
				for (int i = 0; i < Suits.Count; i++)
				{
					char firstCharSuit = Suits[i];
					foreach (char secondCharSuit in Suits)
					{
						// Same-suit combos are left out, giving 4×3 = 12 offsuit combos; suited
						// cells give 4.
						if (firstCharSuit == secondCharSuit)
							continue;

						yield return new string(new[] { firstChar, firstCharSuit, secondChar, secondCharSuit });
					}
				}
			}
		}
	}
}
