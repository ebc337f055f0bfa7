using System.Collections.Generic;
using System.Linq;

namespace Common
{
    /// <summary>Subsets and combinations of a list's items, each kept in the list's order.</summary>
    public static class CombinationsExtensions
    {
        /// <summary>Every combination of count items of the list (e.g. the 5-card hands of 7 cards).</summary>
        public static IEnumerable<List<T>> GetCombo<T>(this List<T> source, int count)
        {
            if (count <= 0 || count > source.Count)
                yield break;

            var indexes = Enumerable.Range(0, count).ToArray();
            while (true)
            {
                yield return indexes.Select(i => source[i]).ToList();

                int pos = count - 1;
                while (pos >= 0 && indexes[pos] == source.Count - count + pos)
                    pos--;
                if (pos < 0)
                    yield break;

                indexes[pos]++;
                for (int i = pos + 1; i < count; i++)
                    indexes[i] = indexes[i - 1] + 1;
            }
        }

        /// <summary>Every non-empty subset of the list, the smaller ones first.</summary>
        public static IEnumerable<List<T>> GetAllSubsOrdered<T>(this List<T> source)
        {
            return GetSubsFromSize(source, 1);
        }

        /// <summary>Every subset of two or more items of the list, the smaller ones first.</summary>
        public static IEnumerable<List<T>> GetSubs2<T>(this List<T> source)
        {
            return GetSubsFromSize(source, 2);
        }

        private static IEnumerable<List<T>> GetSubsFromSize<T>(List<T> source, int minSize)
        {
            for (int size = minSize; size <= source.Count; size++)
            {
                foreach (List<T> combo in source.GetCombo(size))
                    yield return combo;
            }
        }
    }
}
