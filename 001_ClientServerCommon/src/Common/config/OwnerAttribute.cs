using System;

namespace Common
{
    /// <summary>
    /// Marks a member that points back at the object's owner: CompareHelper skips it, so comparing two
    /// objects does not walk up into their owners.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class OwnerAttribute : Attribute
    {
    }
}
