using System.Globalization;

namespace ZenreVex.Common
{
	/// <summary>
	/// Reads a double typed by the user: "∞" and "-∞" stand for the infinities, a comma may stand for the decimal point
	/// </summary>
	public class DoubleToStringInfinityConverter
	{
		public const string Infinity = "∞";

		public static double? TryParse(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return null;

			string value = text.Trim().Replace(',', '.');

			if (value == Infinity || value == "+" + Infinity)
				return double.PositiveInfinity;
			if (value == "-" + Infinity)
				return double.NegativeInfinity;

			if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double result))
				return result;

			return null;
		}
	}
}
