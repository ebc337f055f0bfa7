using System;

namespace ZenreVex.Poker
{
    /// <summary>
    /// Seat positions as bits, BB lowest, UTG highest (see PositionExtensions)
    /// </summary>
    [Flags]
    public enum Positions
    {
        NotDefined = 0,
        NONE = NotDefined,
        Unknown = NotDefined,
        BB = 1,
        SB = 2,
        BTN = 4,
        CO = 8,
        MP2 = 16,
        MP1 = 32,
        MP = 64,
        UTG2 = 128,
        UTG1 = 256,
        UTG = 512,
        ALL_POSITIONS = 1023,
        All = ALL_POSITIONS
    }
}
