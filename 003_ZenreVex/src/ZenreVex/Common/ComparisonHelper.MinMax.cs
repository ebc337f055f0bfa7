using System.Linq;

namespace ZenreVex.Common
{
	public static partial class ComparisonHelper
	{
		public static double Max(params double[] values) => values.Max();

		public static double Min(params double[] values) => values.Min();
	}
}
