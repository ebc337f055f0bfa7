using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    /// <summary>A dictionary whose entries are forgotten once their lifetime has passed.</summary>
    public class ExpirableDictionary<TKey, TValue>
    {
        private readonly TimeSpan _lifetime;
        private readonly Dictionary<TKey, (TValue Value, DateTime Expires)> _items = new Dictionary<TKey, (TValue, DateTime)>();

        public ExpirableDictionary(TimeSpan lifetime)
        {
            _lifetime = lifetime;
        }

        /// <summary>Adds or replaces the entry, its lifetime starting now.</summary>
        public void Add(TKey key, TValue value)
        {
            RemoveExpired();
            _items[key] = (value, DateTime.UtcNow + _lifetime);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            RemoveExpired();
            bool found = _items.TryGetValue(key, out var item);
            value = found ? item.Value : default(TValue);
            return found;
        }

        private void RemoveExpired()
        {
            DateTime now = DateTime.UtcNow;
            foreach (TKey expired in _items.Where(x => x.Value.Expires <= now).Select(x => x.Key).ToList())
                _items.Remove(expired);
        }
    }
}
