using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common
{
    /// <summary>
    /// Reads the marker attributes (Initial, Dynamic, DescriptionIgnore, AutoView, ...) off a type's members.
    /// </summary>
    public static class AttributeExtensions
    {
        public static bool HasCustomAttribute<T>(this MemberInfo member) where T : Attribute
        {
            return member.IsDefined(typeof(T), true);
        }

        public static IEnumerable<FieldInfo> GetFieldsWithAttribute<T>(this Type type) where T : Attribute
        {
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.HasCustomAttribute<T>());
        }
    }
}
