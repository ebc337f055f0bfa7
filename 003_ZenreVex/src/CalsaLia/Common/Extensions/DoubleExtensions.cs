using System;
using System.Globalization;
using Common;

namespace ZenreVex.Common
{
  public static partial class DoubleExtensions
  {
    /// <summary>
    /// Gets rounded value.
    /// </summary>
    public static double RoundDeviation(this double value)
    {
      return Math.Round(value, 8);
    }

    public static string ToStringOrInfinityChar(this double value, int? round = 2)
    {
      if (double.IsPositiveInfinity(value))
        return "∞";
      if (double.IsNegativeInfinity(value))
        return "-∞";

      if (round == null)
      {
        return value.ToString(CultureInfo.InvariantCulture);
      }
      return Math.Round(value, round.Value).ToString(CultureInfo.InvariantCulture);
    }

    public static string ToStringWithComma(this double value)
    {
      if (value >= 1000000 && (int)value % 1000000 == 0)
      {
        var newValue = (int)value / 1000000;
        var str = newValue.ToString("N2", CultureInfo.InvariantCulture);
        if (str.EndsWith(".00") || str.EndsWith(",00"))
        {
          str = str.Substring(0, str.Length - 3);
        }
        return str + "M";
      }

      var result = value.ToString("N2", CultureInfo.InvariantCulture).RemoveSpaces();
      if (result.EndsWith(".00") || result.EndsWith(",00"))
      {
        return result.Substring(0, result.Length - 3);
      }

      return result;
    }

    /// <summary>
    /// Gets string which can be reverse parsed to double using
    /// double.Parse(smth.ToInvariantString());
    /// When culture is used by using string.Format("{0}", smth) or
    /// smth.ToString() - the result might be unpredictable because for example.
    /// for Russian culture number like 0.92 will be "0,92" which cannot be parsed
    /// by using default culture or invariant culture. And this bug hard to find.
    /// So instead of calling ToString() this extension method can be safely
    /// used to get invariant culture double string representation.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string ToInvariantString(this double value)
    {
      return value.ToString(CultureInfo.InvariantCulture);
    }

  }
}
