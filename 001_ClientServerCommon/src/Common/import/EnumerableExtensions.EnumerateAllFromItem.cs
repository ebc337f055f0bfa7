using System;
using System.Collections.Generic;

namespace Common
{
    public static partial class EnumerableExtensions
    {
        /// <summary>
        /// All the items of the list in its circular order, beginning with the one after the first item that matches
        /// <paramref name="predicate"/> and ending with that item (the players in turn after one); none when no item matches.
        /// </summary>
        public static IEnumerable<T> EnumerateAllFromItem<T>(this IList<T> list, Func<T, bool> predicate)
        {
            int index = list.IndexOf(predicate);
            if (index == -1)
                yield break;

            for (int i = 1; i <= list.Count; i++)
                yield return list[(index + i) % list.Count];
        }
    }
}
