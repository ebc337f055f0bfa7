using System;

namespace ZenreVex
{
    /// <summary>
    /// Field holds a value known before the hand is processed (logged with the hand's initial state).
    /// </summary>
    public class InitialAttribute : Attribute
    {
    }
}
