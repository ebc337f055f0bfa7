using System;

namespace Common
{
    /// <summary>A set whose items are forgotten once their lifetime has passed.</summary>
    public class ExpirableHashSet<T>
    {
        private readonly ExpirableDictionary<T, bool> _items;

        public ExpirableHashSet(TimeSpan lifetime)
        {
            _items = new ExpirableDictionary<T, bool>(lifetime);
        }

        public void AddExpirable(T item)
        {
            _items.Add(item, true);
        }

        public bool Contains(T item)
        {
            return _items.TryGetValue(item, out _);
        }
    }
}
