/*
 * Lists an enum type's declared values and, for a flags value, the nonzero declared members whose
 * bits are all set in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ZenreVex.Common
{
  public static class EnumHelper
  {
    public static IEnumerable<T> GetValues<T>()
    {
      return (T[])Enum.GetValues(typeof(T));
    }

    public static IEnumerable<T> GetFlags<T>(T value)
    {
      return GetValues<T>().Where(x => Convert.ToInt64(x) != 0 && (value as Enum).HasFlag(x as Enum));
    }
  }
}
