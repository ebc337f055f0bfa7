using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    /// <summary>A set whose items are forgotten once their lifetime has passed.</summary>
    public class ExpirableHashSet<T>
    {
        private readonly TimeSpan _lifetime;
        private readonly Dictionary<T, DateTime> _expires = new Dictionary<T, DateTime>();

        public ExpirableHashSet(TimeSpan lifetime)
        {
            _lifetime = lifetime;
        }

        public void AddExpirable(T item)
        {
            RemoveExpired();
            _expires[item] = DateTime.UtcNow + _lifetime;
        }

        public bool Contains(T item)
        {
            RemoveExpired();
            return _expires.ContainsKey(item);
        }

        private void RemoveExpired()
        {
            DateTime now = DateTime.UtcNow;
            foreach (T expired in _expires.Where(x => x.Value <= now).Select(x => x.Key).ToList())
                _expires.Remove(expired);
        }
    }
}
