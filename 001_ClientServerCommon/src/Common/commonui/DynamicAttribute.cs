using System;

namespace ZenreVex
{
    /// <summary>
    /// Field changes while the hand is processed, action by action.
    /// </summary>
    public class DynamicAttribute : Attribute
    {
    }
}
