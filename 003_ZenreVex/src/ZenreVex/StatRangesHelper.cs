/*
 * Checks that a stat has enough opportunities and a value that falls inside the filter's range.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using ZenreVex.DataModel;
using ZenreVex.Database;
using ZenreVex.Model;

using Common;

namespace ZenreVex
{
        public class StatRangesHelper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            public static bool HitsStatsRange(FilterStatRange range, StatValue statValue)
            {
                // HasValue is checked before reading Value, so a missing value returns false
                // without throwing.
                return statValue.Opps >= range.MinOpportuniesCount && statValue.Value.HasValue && range.Range.Contains(statValue.Value.Value, 0);
            }
        }
}
