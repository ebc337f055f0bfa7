using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace Common
{
    /// <summary>The attribute of type TAttribute that each value of the enum carries (null where none), read once per value.</summary>
    public class EnumAttributesCache<TEnum, TAttribute> where TEnum : struct, Enum where TAttribute : Attribute
    {
        private readonly ConcurrentDictionary<TEnum, TAttribute> _cache = new ConcurrentDictionary<TEnum, TAttribute>();

        public TAttribute GetValue(TEnum value)
        {
            return _cache.GetOrAdd(value, v => typeof(TEnum).GetField(v.ToString())?.GetCustomAttribute<TAttribute>(false));
        }
    }
}
