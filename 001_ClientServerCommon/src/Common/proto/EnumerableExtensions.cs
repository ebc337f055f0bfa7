using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public static partial class EnumerableExtensions
    {
        /// <summary>The items that match <paramref name="predicate"/>, as a new list.</summary>
        public static List<T> ToList<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source.Where(predicate).ToList();
        }
    }
}
