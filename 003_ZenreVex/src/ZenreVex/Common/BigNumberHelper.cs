/*
 * Formats an int for display: below 1000 as is, then with a "k" suffix, and from one million with
 * "kk".
 */
using Common;
using System;

namespace ZenreVex.Common
{
  public class BigNumberHelper
  {
    public static string GetFormatted(int nmb)
    {
      int shortVersion = nmb / 1000;

      if (shortVersion < 1)
        return nmb.ToString();

      // 4321 gives "4.3k", 2,500,000 gives "2.5kk", and negatives take the plain branch above.
      if (shortVersion < 5)
        return $"{Math.Round(nmb / 1000d, 1)}k";
      else if (shortVersion < 1000)
        return $"{Math.Round(nmb / 1000d)}k";
      else
        return $"{Math.Round(nmb / 1000000d, 2)}kk";
    }
  }
}
