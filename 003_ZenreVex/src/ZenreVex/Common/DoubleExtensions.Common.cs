using Common;

namespace ZenreVex.Common
{
  public static partial class DoubleExtensions
  {
    /// <summary>The Common library's rounding, for callers that name this class.</summary>
    public static double Rounded(double value, int digits = 2)
    {
      return value.Rounded(digits);
    }

    /// <summary>The Common library's zero test, for callers that name this class.</summary>
    public static bool IsAlmostZero(double value, double epsilon)
    {
      return value.IsAlmostZero(epsilon);
    }
  }
}
