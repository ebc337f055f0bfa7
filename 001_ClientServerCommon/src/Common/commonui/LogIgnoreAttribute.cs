using System;

namespace ZenreVex
{
    /// <summary>
    /// Field left out when an object is logged by its attributes.
    /// </summary>
    public class LogIgnoreAttribute : Attribute
    {
    }
}
