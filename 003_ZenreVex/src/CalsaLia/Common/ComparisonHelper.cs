/*
 * Deep-compares two values of one type with CompareNetObjects and returns whether they match.
 */
using KellermanSoftware.CompareNetObjects;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
	public static partial class ComparisonHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool EqualsByReflection<T>(this T obj1, T obj2)
		{
			// Static members are excluded, so only instance state counts.
			var logic = new CompareLogic(new ComparisonConfig { CompareStaticProperties = false, CompareStaticFields = false });
			var result = logic.Compare(obj1, obj2);
			return result.AreEqual;
		}
	}
}
