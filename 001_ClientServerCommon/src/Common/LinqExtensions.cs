using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common
{
    public static class LinqExtensions
    {
        public static string AggregateToStr<T>(this IEnumerable<T> source, string separator)
        {
            return string.Join(separator ?? string.Empty, source);
        }

        public static string AggregateToStr<T>(this IEnumerable<T> source, Func<T, string> selector, string separator = "")
        {
            return string.Join(separator ?? string.Empty, source.Select(selector));
        }

        /// <summary>Sorts by the key, smallest first: a list is sorted in place and returned, other sources into a new list.</summary>
        public static List<T> SortBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            return SortedInPlace(source, source.OrderBy(keySelector).ToList());
        }

        /// <summary>Sorts by the key, largest first: a list is sorted in place and returned, other sources into a new list.</summary>
        public static List<T> SortByDesc<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector, IComparer<TKey> comparer)
        {
            return SortedInPlace(source, source.OrderByDescending(keySelector, comparer).ToList());
        }

        private static List<T> SortedInPlace<T>(IEnumerable<T> source, List<T> sorted)
        {
            if (source is List<T> list)
            {
                list.Clear();
                list.AddRange(sorted);
                return list;
            }

            return sorted;
        }

        /// <summary>The item with the largest key; default when there are none.</summary>
        public static T WithMaxValue<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            return WithExtreme(source, keySelector, 1);
        }

        /// <summary>The item with the smallest key; default when there are none.</summary>
        public static T WithMinValue<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            return WithExtreme(source, keySelector, -1);
        }

        private static T WithExtreme<T, TKey>(IEnumerable<T> source, Func<T, TKey> keySelector, int sign)
        {
            Comparer<TKey> comparer = Comparer<TKey>.Default;
            T best = default(T);
            TKey bestKey = default(TKey);
            bool any = false;
            foreach (T item in source)
            {
                TKey key = keySelector(item);
                if (!any || comparer.Compare(key, bestKey) * sign > 0)
                {
                    best = item;
                    bestKey = key;
                    any = true;
                }
            }

            return best;
        }

        public static TKey MaxOrDefault<T, TKey>(this IEnumerable<T> source, Func<T, TKey> selector)
        {
            return source.Select(selector).DefaultIfEmpty().Max();
        }

        public static TKey MinOrDefault<T, TKey>(this IEnumerable<T> source, Func<T, TKey> selector)
        {
            return source.Select(selector).DefaultIfEmpty().Min();
        }

        public static bool CountAtLeast<T>(this IEnumerable<T> source, int count, Func<T, bool> predicate = null)
        {
            return (predicate == null ? source : source.Where(predicate)).Skip(count - 1).Any();
        }

        public static IEnumerable<T> ToIEnumerableWithSingleItem<T>(this T item)
        {
            yield return item;
        }

        public static bool IsDistinct<T>(this IEnumerable<T> source)
        {
            var seen = new HashSet<T>();
            return source.All(seen.Add);
        }

        public static IEnumerable<T> NotNull<T>(this IEnumerable<T> source)
        {
            return source.Where(x => x != null);
        }

        public static IEnumerable<T> NotEqual<T>(this IEnumerable<T> source, T value)
        {
            return source.Where(x => !Equals(x, value));
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
                action(item);
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }

        public static ObservableCollection<TResult> ToObservableCollection<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
        {
            return new ObservableCollection<TResult>(source.Select(selector));
        }

        /// <summary>The items the source yields until one fails; the failure is logged, not thrown.</summary>
        public static IEnumerable<T> CatchExceptions<T>(this IEnumerable<T> source)
        {
            using (IEnumerator<T> enumerator = source.GetEnumerator())
            {
                while (true)
                {
                    try
                    {
                        if (!enumerator.MoveNext())
                            yield break;
                    }
                    catch (Exception ex)
                    {
                        Logger.Main.LogExceptionUnique("in LinqExtensions.CatchExceptions", ex);
                        yield break;
                    }

                    yield return enumerator.Current;
                }
            }
        }

        /// <summary>Both hold the same items, each as many times, in any order.</summary>
        public static bool ContainstSameElementsRegardlessOrder<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            if (source == null || other == null)
                return ReferenceEquals(source, other);

            List<T> rest = other.ToList();
            foreach (T item in source)
            {
                if (!rest.Remove(item))
                    return false;
            }

            return rest.Count == 0;
        }

        /// <summary>True when the two hold an item equal to one of the other.</summary>
        public static bool ContainsEqualItems<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            return source.Intersect(other).Any();
        }

        public static void AddIfNotContains<T>(this ICollection<T> collection, T item)
        {
            if (!collection.Contains(item))
                collection.Add(item);
        }

        public static void AddOrInsert<T>(this IList<T> list, T item, bool insert)
        {
            if (insert)
                list.Insert(0, item);
            else
                list.Add(item);
        }

        public static void Remove<T>(this List<T> list, Predicate<T> match)
        {
            list.RemoveAll(match);
        }

        /// <summary>Removes every item that matches (any collection: observable ones, dictionaries).</summary>
        public static void Remove<T>(this ICollection<T> collection, Func<T, bool> match)
        {
            collection.RemoveAll(match);
        }

        /// <summary>Removes every item that matches, one by one; returns how many were removed.</summary>
        public static int RemoveAll<T>(this ICollection<T> collection, Func<T, bool> match)
        {
            var toRemove = collection.Where(match).ToList();
            foreach (var item in toRemove)
                collection.Remove(item);
            return toRemove.Count;
        }

        /// <summary>Removes the first item that matches; true when one was removed.</summary>
        public static bool RemoveFirstIfExistst<T>(this IList<T> list, Func<T, bool> match)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (match(list[i]))
                {
                    list.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        /// <summary>The item after the given one; default when it is the last or missing.</summary>
        public static T NextTo<T>(this IList<T> list, T item)
        {
            int index = list.IndexOf(item);
            return index >= 0 && index + 1 < list.Count ? list[index + 1] : default(T);
        }

        /// <summary>The item before the given one; default when it is the first or missing.</summary>
        public static T PreviousTo<T>(this IList<T> list, T item)
        {
            int index = list.IndexOf(item);
            return index > 0 ? list[index - 1] : default(T);
        }

        /// <summary>The item before the last one.</summary>
        public static T PrevLast<T>(this IList<T> list)
        {
            return list[list.Count - 2];
        }

        public static T Cast<T>(this object obj)
        {
            return (T)obj;
        }
    }
}
