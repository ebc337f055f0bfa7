using System;

namespace ZenreVex
{
    /// <summary>
    /// Field holds a value set when the hand's processing ends.
    /// </summary>
    public class FinalAttribute : Attribute
    {
    }
}
