using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public static class DistinctExtensions
    {
        /// <summary>The distinct keys of the items, in order of first appearance.</summary>
        public static IEnumerable<TKey> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            return source.Select(keySelector).Distinct();
        }
    }
}
