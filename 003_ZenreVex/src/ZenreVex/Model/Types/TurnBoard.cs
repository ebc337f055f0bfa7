using System;

namespace ZenreVex.Model
{
    /// <summary>
    /// Turn board texture flags
    /// </summary>
    [Flags]
    public enum TurnBoard : long
    {
        None = 0L,
        xxyz = 1L << 0,
        xxyy = 1L << 1,
        xxxy = 1L << 2,
        xxxx = 1L << 3,
        AllFourCardsOfOneSuit = 1L << 4,
        TurnIsTheThirdCardOfSuit = 1L << 5,
        FourDifferentSuitOnBoard = 1L << 6,
        AllFourCardsInRow = 1L << 7,
        AllFourCardsInRowWithGap = 1L << 8,
        TurnIsAnOverCard = 1L << 9,
        A = 1L << 10,
        K = 1L << 11,
        J = 1L << 12,
        OtherK = 1L << 13,
        T98 = 1L << 14,
        TOtherLower = 1L << 15,
        W432 = 1L << 16,
        W543 = 1L << 17,
        AtLeast2CardsWith1Gap = 1L << 18,
        HighCardA = 1L << 19,
        HighCardK = 1L << 20,
        HighCardQ = 1L << 21,
        HighCardJ = 1L << 22,
        HighCardT = 1L << 23,
        HighCard9 = 1L << 24,
        HighCard8 = 1L << 25,
        HighCard72 = 1L << 26,
        SecondCardK = 1L << 27,
        SecondCardQ = 1L << 28,
        SecondCardJ = 1L << 29,
        SecondCardT = 1L << 30,
        SecondCard9 = 1L << 31,
        SecondCard8 = 1L << 32,
        SecondCard72 = 1L << 33,
        TurnCardA = 1L << 34,
        TurnCardK = 1L << 35,
        TurnCardQ = 1L << 36,
        TurnCardJ = 1L << 37,
        TurnCardT = 1L << 38,
        TurnCard9 = 1L << 39,
        TurnCard8 = 1L << 40,
        TurnCard72 = 1L << 41
    }
}
