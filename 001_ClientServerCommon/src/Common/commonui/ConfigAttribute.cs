using System;

namespace Common
{
    /// <summary>
    /// Marks a class as one of the program's config objects.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigAttribute : Attribute
    {
    }
}
