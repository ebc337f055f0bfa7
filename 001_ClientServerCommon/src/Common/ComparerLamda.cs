using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>Compares, sorts and hashes items by a key taken with a lambda.</summary>
    public class ComparerLamda<T> : IComparer<T>, IEqualityComparer<T>
    {
        private readonly Func<T, IComparable> _key;
        private readonly Func<T, int> _hash;
        private readonly int _direction;

        public ComparerLamda(Func<T, IComparable> key, Func<T, int> hash = null, bool ascending = true)
        {
            _key = key;
            _hash = hash;
            _direction = ascending ? 1 : -1;
        }

        public int Compare(T x, T y)
        {
            IComparable keyX = _key(x);
            IComparable keyY = _key(y);
            if (keyX == null)
                return keyY == null ? 0 : -_direction;

            return keyX.CompareTo(keyY) * _direction;
        }

        public bool Equals(T x, T y)
        {
            return Equals(_key(x), _key(y));
        }

        public int GetHashCode(T obj)
        {
            return _hash != null ? _hash(obj) : _key(obj)?.GetHashCode() ?? 0;
        }
    }
}
