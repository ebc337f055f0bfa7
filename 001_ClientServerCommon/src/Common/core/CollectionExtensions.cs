using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public static class CollectionExtensions
    {
        /// <summary>The value under the key; a new one is added under it when there is none.</summary>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) where TValue : new()
        {
            if (!dictionary.TryGetValue(key, out TValue value))
            {
                value = new TValue();
                dictionary.Add(key, value);
            }

            return value;
        }

        public static bool Contains<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source.Any(predicate);
        }

        /// <summary>The distinct keys of the items, in the order of the source.</summary>
        public static IEnumerable<TKey> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            return source.Select(keySelector).Distinct();
        }

        /// <summary>Removes the last items (one by default).</summary>
        public static void RemoveLast<T>(this IList<T> list, int count = 1)
        {
            for (int i = 0; i < count && list.Count > 0; i++)
                list.RemoveAt(list.Count - 1);
        }

        /// <summary>Puts the new item in the place of each item that matches.</summary>
        public static void Replace<T>(this IList<T> list, Func<T, bool> match, T newItem)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (match(list[i]))
                    list[i] = newItem;
            }
        }
    }
}
