using System;

namespace Common
{
    public static class DoubleCompareExtensions
    {
        public static bool IsAlmostEqual(this double value, double other, double epsilon = 1e-6)
        {
            return Math.Abs(value - other) < epsilon;
        }

        /// <summary>Both missing, or both there and almost equal.</summary>
        public static bool IsAlmostEqual(this double? value, double? other, double epsilon = 1e-6)
        {
            if (value == null || other == null)
                return value == null && other == null;

            return value.Value.IsAlmostEqual(other.Value, epsilon);
        }

        public static bool IsAlmostZero(this double value, double epsilon = 1e-6)
        {
            return Math.Abs(value) < epsilon;
        }

        /// <summary>The value rounded to the given number of decimals (away from zero on a tie, as people round money).</summary>
        public static double Rounded(this double value, int digits = 2)
        {
            return Math.Round(value, digits, MidpointRounding.AwayFromZero);
        }
    }
}
