/*
 * Integer and double range checks with inclusive ends. IsRangesIntersect and IsRangesOverlapped
 * both widen each range by the tolerance before comparing, but they treat ranges that only touch
 * differently.
 */
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Common
    {
    public static class IntervalExtensions
        {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInRange(this int value, int left, int right)
            {
            return value >= left && value <= right;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInRangeUknownOrder(this int value, int limit1, int limit2)
            {
            // Sorting the limits lets either order work. For limits 10 and 3, min is 3 and max
            // falls through to limit1, which is 10, so 5 is in range.
            var min = limit1 > limit2 ? limit2 : limit1;
            var max = limit1 == min ? limit2 : limit1;

            return min <= value && value <= max;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRangesIntersect(this double left1, double right1, double left2, double right2, double tolerance = 0.0)
            {
            left1 -= tolerance;
            left2 -= tolerance;

            right1 += tolerance;
            right2 += tolerance;

            // The checks are inclusive. With tolerance 0, [0,1] and [1,2] intersect because left2
            // equals right1. With tolerance 0.1, [0,1] and [1.05,2] also intersect, since 0.95 <=
            // 1.1.
            if (left1 >= left2 && left1 <= right2)
                return true;
            if (left2 >= left1 && left2 <= right1)
                return true;

            return false;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRangesOverlapped(double left1, double right1, double left2, double right2, double tolerance = 0.0)
            {
            left1 -= tolerance;
            left2 -= tolerance;

            right1 += tolerance;
            right2 += tolerance;

            // These comparisons are strict. With tolerance 0, [0,1] and [1,2] fail both tests and
            // reach the endpoint check, which also fails, so the result is false where
            // IsRangesIntersect gives true. Two identical ranges pass only through the endpoint
            // check.
            if (left1 > left2 && left1 < right2)
                {
                return true;
                }
            else if (left2 > left1 && left2 < right1)
                {
                return true;
                }
            else
                {
                if (left1.IsAlmostEqual(left2, tolerance) || right1.IsAlmostEqual(right2, tolerance))
                    return true;
                else
                    return false;
                }
            }
        }
    }
