using System.Collections.Generic;

namespace Common
{
    public static class EnumeratorExtensions
    {
        /// <summary>The enumerator's items as a sequence that can be walked again: each walk resets the enumerator first.</summary>
        public static IEnumerable<T> ToRepeatableIEnumerable<T>(this IEnumerator<T> enumerator)
        {
            enumerator.Reset();
            while (enumerator.MoveNext())
                yield return enumerator.Current;
        }
    }
}
