using System.Collections.Generic;

namespace Common
{
    public static class ListShiftExtensions
    {
        /// <summary>
        /// Rotates the list in place by count places to the right (a negative count rotates to the left):
        /// the item at index i moves to index (i + count) modulo the list's length.
        /// </summary>
        public static void Shift<T>(this List<T> list, int count)
        {
            if (list.Count < 2)
                return;

            int shift = ((count % list.Count) + list.Count) % list.Count;
            if (shift == 0)
                return;

            var rotated = new T[list.Count];
            for (int i = 0; i < list.Count; i++)
                rotated[(i + shift) % list.Count] = list[i];

            for (int i = 0; i < rotated.Length; i++)
                list[i] = rotated[i];
        }
    }
}
