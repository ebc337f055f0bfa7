using System;

namespace Common
{
    public static partial class DateTimeExtensions
    {
        /// <summary>True when the two times are at most <paramref name="toleranceMs"/> milliseconds apart.</summary>
        public static bool AlmostEqual(this DateTime date, DateTime other, double toleranceMs)
        {
            return Math.Abs((date - other).TotalMilliseconds) <= toleranceMs;
        }
    }
}
