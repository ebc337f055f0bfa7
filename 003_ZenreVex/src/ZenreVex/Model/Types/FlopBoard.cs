using System;

namespace ZenreVex.Model
{
    /// <summary>
    /// Flop board texture flags
    /// </summary>
    [Flags]
    public enum FlopBoard : long
    {
        None = 0L,
        ThreeOnBoard = 1L << 0,
        BoardPairedAboveThirdCard = 1L << 1,
        BoardPairedBelowThirdCard = 1L << 2,
        AllThreeCardsOfOneSuit = 1L << 3,
        ExactlyTwoCardsOfOneSuit = 1L << 4,
        AllThreeCardsOfDifferrentSuit = 1L << 5,
        AllThreeCardsInARow = 1L << 6,
        CardsAreInARow1Gap = 1L << 7,
        CardsAreInARow2Gap = 1L << 8,
        AnyTwoCardsAreConnected = 1L << 9,
        TwoCardsAreGapped = 1L << 10,
        HighCardA = 1L << 11,
        HighCardK = 1L << 12,
        HighCardQ = 1L << 13,
        HighCardJ = 1L << 14,
        HighCardT = 1L << 15,
        HighCard9 = 1L << 16,
        HighCard8 = 1L << 17,
        HighCard72 = 1L << 18,
        SecondCardK = 1L << 19,
        SecondCardQ = 1L << 20,
        SecondCardJ = 1L << 21,
        SecondCardT = 1L << 22,
        SecondCard9 = 1L << 23,
        SecondCard8 = 1L << 24,
        SecondCard72 = 1L << 25,
        ThirdCardQ = 1L << 26,
        ThirdCardJ = 1L << 27,
        ThirdCardT = 1L << 28,
        ThirdCard9 = 1L << 29,
        ThirdCard8 = 1L << 30,
        ThirdCard72 = 1L << 31
    }
}
