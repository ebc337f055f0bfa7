using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public static partial class EnumerableExtensions
    {
        /// <summary>Each item turned by <paramref name="selector"/>, as a new list.</summary>
        public static List<TResult> ToList<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
        {
            return source.Select(selector).ToList();
        }
    }
}
