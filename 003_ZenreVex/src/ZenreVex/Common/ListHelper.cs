/*
 * Checks lists for null or emptiness and enumerates integer ranges in either direction.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Common
{
  public class ListHelper
  {
    public static bool IsNullOrEmpty(System.Collections.IList list)
    {
      return list == null || list.Count == 0;
    }

    /// <summary>
    /// Both bounds are inclusive: 3 to 1 yields 3, 2, 1, and 2 to 2 yields just 2.
    /// </summary>
    public static IEnumerable<int> EnumerateWholeNumbers(int from, int to)
    {
      if (from > to) //Allows working backwards.
      {
        for (int i = from; i >= to; i--)
          yield return i;

        yield break;
      }

      for (int i = from; i <= to; i++)
        yield return i;
    }
  }
}
