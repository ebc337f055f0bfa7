/*
 * Returns the greater of two nullable street values, or null when both are missing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace ZenreVex.Poker
{
	public class StreetsHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Streets? MaxStreet(Streets? street1, Streets? street2)
		{
			// Each null maps to -1, so (null, null) yields -1 and becomes null below.
			var result = Math.Max((Int32?)street1 ?? -1, (Int32?)street2 ?? -1);

			if (result == -1)
				return null;

			return (Streets)result;
		}
	}
}
