using System;

namespace ZenreVex.Model
{
    /// <summary>
    /// River board texture flags
    /// </summary>
    [Flags]
    public enum RiverBoard : long
    {
        None = 0L,
        xxyyz = 1L << 0,
        xxxyz = 1L << 1,
        xxxyy = 1L << 2,
        xxxxy = 1L << 3,
        FiveFlushCardOnBoard = 1L << 4,
        FourFlushCardsOnBoard = 1L << 5,
        ThirdCardToFlush = 1L << 6,
        StraightOnBoard = 1L << 7,
        FourCardInRowWith1Gap = 1L << 8,
        RiverIsOvercard = 1L << 9,
        A = 1L << 10,
        K = 1L << 11,
        J = 1L << 12,
        OtherK = 1L << 13,
        T98 = 1L << 14,
        TOtherLower = 1L << 15,
        W432 = 1L << 16,
        W543 = 1L << 17,
        FourCardsInARow = 1L << 18,
        No_Card_On_River = 1L << 19,
        HighCardA = 1L << 20,
        HighCardK = 1L << 21,
        HighCardQ = 1L << 22,
        HighCardJ = 1L << 23,
        HighCardT = 1L << 24,
        HighCard9 = 1L << 25,
        HighCard8 = 1L << 26,
        HighCard72 = 1L << 27,
        SecondCardK = 1L << 28,
        SecondCardQ = 1L << 29,
        SecondCardJ = 1L << 30,
        SecondCardT = 1L << 31,
        SecondCard9 = 1L << 32,
        SecondCard8 = 1L << 33,
        SecondCard72 = 1L << 34,
        RiverCardA = 1L << 35,
        RiverCardK = 1L << 36,
        RiverCardQ = 1L << 37,
        RiverCardJ = 1L << 38,
        RiverCardT = 1L << 39,
        RiverCard9 = 1L << 40,
        RiverCard8 = 1L << 41,
        RiverCard72 = 1L << 42
    }
}
