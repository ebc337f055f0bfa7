using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public static partial class EnumerableExtensions
    {
        /// <summary>The index of the first item equal to <paramref name="item"/>; -1 when none is.</summary>
        public static int IndexOf<T>(this IEnumerable<T> source, T item)
        {
            var comparer = EqualityComparer<T>.Default;
            return source.IndexOf(x => comparer.Equals(x, item));
        }

        /// <summary>
        /// The items with distinct keys (the first of each key kept); hashSelector gives the hash code the items are
        /// bucketed by, keySelector what they are compared by.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey, THash>(this IEnumerable<T> source, Func<T, TKey> keySelector, Func<T, THash> hashSelector)
        {
            return source.Distinct(new SelectorEqualityComparer<T, TKey, THash>(keySelector, hashSelector));
        }

        private class SelectorEqualityComparer<T, TKey, THash> : IEqualityComparer<T>
        {
            private readonly Func<T, TKey> keySelector;
            private readonly Func<T, THash> hashSelector;

            public SelectorEqualityComparer(Func<T, TKey> keySelector, Func<T, THash> hashSelector)
            {
                this.keySelector = keySelector;
                this.hashSelector = hashSelector;
            }

            public bool Equals(T x, T y)
            {
                return EqualityComparer<TKey>.Default.Equals(keySelector(x), keySelector(y));
            }

            public int GetHashCode(T obj)
            {
                THash hash = hashSelector(obj);
                return hash == null ? 0 : hash.GetHashCode();
            }
        }
    }
}
