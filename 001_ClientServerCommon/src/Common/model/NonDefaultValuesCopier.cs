using System.Collections;
using System.Reflection;

namespace Common
{
    public static class NonDefaultValuesCopier
    {
        /// <summary>
        /// Copies onto <paramref name="target"/> the public fields and settable properties of <paramref name="source"/>
        /// that differ from those of a new <typeparamref name="T"/> (a list: when it holds items).
        /// </summary>
        public static void CopyNonDefaultValuesTo<T>(this T source, T target) where T : new()
        {
            var defaults = new T();
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.IsInitOnly)
                    continue;

                var value = field.GetValue(source);
                if (!IsDefault(value, field.GetValue(defaults)))
                    field.SetValue(target, value);
            }

            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
                    continue;

                var value = property.GetValue(source);
                if (!IsDefault(value, property.GetValue(defaults)))
                    property.SetValue(target, value);
            }
        }

        static bool IsDefault(object value, object defaultValue)
        {
            if (value is IList list)
                return list.Count == 0;

            return Equals(value, defaultValue);
        }
    }
}
