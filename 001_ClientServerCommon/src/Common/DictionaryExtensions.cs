using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public static class DictionaryExtensions
    {
        public static void AddOrSet<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }

        /// <summary>The value under the key; default when the key is missing.</summary>
        public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out TValue value) ? value : default(TValue);
        }

        public static bool RemoveIfExists<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.Remove(key);
        }

        /// <summary>Adds unless the key is there already; true when added.</summary>
        public static bool AddIfNotExists<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key))
                return false;

            dictionary.Add(key, value);
            return true;
        }

        public static void AddOrAddToList<TKey, TValue>(this IDictionary<TKey, List<TValue>> dictionary, TKey key, TValue value)
        {
            if (dictionary.TryGetValue(key, out List<TValue> list))
                list.Add(value);
            else
                dictionary.Add(key, new List<TValue> { value });
        }

        public static void AddOrAddToList<TKey, TValue>(this IDictionary<TKey, List<TValue>> dictionary, TKey key, IEnumerable<TValue> values)
        {
            if (dictionary.TryGetValue(key, out List<TValue> list))
                list.AddRange(values);
            else
                dictionary.Add(key, values.ToList());
        }

        public static void AddOrInsertToList<TKey, TValue>(this IDictionary<TKey, List<TValue>> dictionary, TKey key, int index, TValue value)
        {
            if (dictionary.TryGetValue(key, out List<TValue> list))
                list.Insert(index, value);
            else
                dictionary.Add(key, new List<TValue> { value });
        }

        public static void AddOrAddToStr<TKey>(this IDictionary<TKey, string> dictionary, TKey key, string text)
        {
            dictionary[key] = dictionary.TryGetValue(key, out string current) ? current + text : text;
        }

        /// <summary>Removes the first entry holding the value; true when one was removed.</summary>
        public static bool RemoveFirstValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TValue value)
        {
            foreach (KeyValuePair<TKey, TValue> pair in dictionary)
            {
                if (Equals(pair.Value, value))
                    return dictionary.Remove(pair.Key);
            }

            return false;
        }
    }
}
