using System;

namespace ZenreVex.Common
{
    /// <summary>
    /// Member skipped when objects are compared (CompareHelper).
    /// </summary>
    public class CompareIgnoreAttribute : Attribute
    {
    }
}
