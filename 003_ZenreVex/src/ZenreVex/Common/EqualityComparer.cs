/*
 * Adapts any IEquatable<T> type to IEqualityComparer<T> by calling its own Equals, hashing null as
 * 0.
 */
using System.Collections.Generic;
using System;

namespace ZenreVex.Common
{
  public class EqualityComparer<T> : IEqualityComparer<T> where T :  IEquatable<T>
  {
    public bool Equals(T x, T y)
    {
      return x.Equals(y);
    }

    public int GetHashCode(T obj)
    {
      return obj == null ? 0 : obj.GetHashCode();
    }
  }
}
