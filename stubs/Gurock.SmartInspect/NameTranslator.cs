// Stand-in for the NameTranslator of the Gurock.SmartInspect namespace (no registry serves SmartInspect):
// LogExtensions names its NameTranslateAttribute to leave members marked with it out of a logged object.
using System;

namespace Gurock.SmartInspect
{
    public static class NameTranslator
    {
        [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class)]
        public class NameTranslateAttribute : Attribute
        {
        }
    }
}
