using System;

namespace ZenreVex
{
    /// <summary>
    /// Field left out of the description of the display options.
    /// </summary>
    public class DescriptionIgnoreAttribute : Attribute
    {
    }
}
