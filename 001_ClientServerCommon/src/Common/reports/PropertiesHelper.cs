using System.Reflection;

namespace Common
{
    /// <summary>
    /// Looks up a string of a generated resource class (a class with a public static string property per resource) by the resource's name.
    /// </summary>
    public static class PropertiesHelper<T>
    {
        /// <summary>The resource named <paramref name="name"/>; the name itself when T has no such resource or it is empty.</summary>
        public static string GetValue(string name)
        {
            PropertyInfo property = typeof(T).GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            string value = property?.PropertyType == typeof(string) ? (string)property.GetValue(null) : null;
            return string.IsNullOrEmpty(value) ? name : value;
        }
    }
}
