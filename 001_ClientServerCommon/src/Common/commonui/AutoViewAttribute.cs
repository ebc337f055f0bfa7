using System;

namespace Common
{
    /// <summary>
    /// Controls how a config field appears in the automatically built config page (ConfigAutoView).
    /// </summary>
    public class AutoViewAttribute : Attribute
    {
        public bool IsIngored { get; set; }
    }
}
