using System.Collections.Generic;

namespace Common
{
    /// <summary>Items by key, loaded on first use (by the loader given, or by an override of LoadItem) and kept.
    /// A key whose item loads as null is not kept.</summary>
    public class KeyValueCache<TKey, TValue>
    {
        private readonly IItemLoader<TKey, TValue> _loader;

        protected readonly Dictionary<TKey, TValue> CachedItems = new Dictionary<TKey, TValue>();

        public KeyValueCache()
        {
        }

        public KeyValueCache(IItemLoader<TKey, TValue> loader)
        {
            _loader = loader;
        }

        public virtual TValue LoadItem(TKey key)
        {
            return _loader != null ? _loader.LoadItem(key) : default(TValue);
        }

        public TValue GetItem(TKey key)
        {
            lock (CachedItems)
            {
                if (CachedItems.TryGetValue(key, out var item))
                    return item;
            }

            var loaded = LoadItem(key);
            if (loaded == null)
                return loaded;

            lock (CachedItems)
            {
                if (CachedItems.TryGetValue(key, out var item))
                    return item;
                CachedItems.Add(key, loaded);
                return loaded;
            }
        }

        public void AddToCache(TKey key, TValue item)
        {
            lock (CachedItems)
            {
                CachedItems[key] = item;
            }
        }

        public void Clear()
        {
            lock (CachedItems)
            {
                CachedItems.Clear();
            }
        }
    }
}
