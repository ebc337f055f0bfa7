using System;
using System.Collections.Generic;

namespace Common
{
    public static partial class EnumerableExtensions
    {
        /// <summary>The index of the first item that matches <paramref name="predicate"/>; -1 when none does.</summary>
        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                    return index;
                index++;
            }

            return -1;
        }
    }
}
