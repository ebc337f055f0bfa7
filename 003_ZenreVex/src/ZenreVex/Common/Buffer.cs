using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace ZenreVex.Common
{
    /// <summary>
    /// Represents a globally accessible buffer
    /// </summary>
    public class Buffer
    {
        static Dictionary<Type, object> Data = new Dictionary<Type, object>();

        /// <summary>
        /// Stores data in the buffer
        /// </summary>
        public static void SetData<T>(T data)
        {
            // Keyed by the compile-time type argument T, not the runtime type of data.
            Data.AddOrSet(typeof(T), data);
        }

        /// <summary>
        /// Retrieves data by type from buffer
        /// </summary>
        public static T GetData<T>()
        {
            object data = null;

            Data.TryGetValue(typeof(T), out data);

            if (data == null)
                return default(T);

            return (T)data;
        }

        /// <summary>
        /// Retrieves data by type or inherited type from buffer
        /// </summary>
        public static T GetDataIncludingInheritance<T>()
        {
            var data = GetData<T>();

            // A stored value equal to default, such as 0 or null, also falls through to the search
            // over all entries.
            if (Equals(data, default(T)))
            {
                return (T)Data.FirstOrDefault(x => x.Value is T).Value;
            }

            return data;
        }

        public static bool HasData<T>()
        {
            return Data.ContainsKey(typeof(T));
        }

        public static bool HasDataIncludingInheritance<T>()
        {
            // Entries holding null never match here, though HasData still reports them.
            return Data.Any(kv => kv.Value is T);
        }
    }
}
