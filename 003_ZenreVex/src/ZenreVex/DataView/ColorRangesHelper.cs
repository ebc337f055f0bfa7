/*
 * Picks a statistic's color from a list of color ranges: the first range containing the value
 * wins, and null comes back when the value is missing or nothing matches.
 */
namespace ZenreVex.DataView
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using ZenreVex.Model;

	public class ColorRangesHelper
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetColor(List<ColorRange> colorRanges, double? statValue)
		{
			if (!statValue.HasValue)
			{
				return null;
			}

			var curColorRange = colorRanges.FirstOrDefault((x) => 
			{
				return x.Range.Contains(statValue.Value);
			});

			return curColorRange?.Color;
		}
	}
}
