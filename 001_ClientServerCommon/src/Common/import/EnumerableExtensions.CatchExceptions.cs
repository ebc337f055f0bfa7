using System;
using System.Collections.Generic;

namespace Common
{
    public static partial class EnumerableExtensions
    {
        /// <summary>
        /// The items of the source; an exception thrown while reading the next item goes to <paramref name="onException"/>
        /// and the reading goes on (it ends where the source can't go further).
        /// </summary>
        public static IEnumerable<T> CatchExceptions<T>(this IEnumerable<T> source, Action<Exception> onException)
        {
            using (var enumerator = source.GetEnumerator())
            {
                while (true)
                {
                    T current;
                    try
                    {
                        if (!enumerator.MoveNext())
                            yield break;
                        current = enumerator.Current;
                    }
                    catch (Exception e)
                    {
                        onException(e);
                        continue;
                    }

                    yield return current;
                }
            }
        }
    }
}
