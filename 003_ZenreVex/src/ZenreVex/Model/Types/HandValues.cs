using System;

namespace ZenreVex.Model
{
    /// <summary>
    /// Hand value flags of a player on a street (names as in the HandStrengths resources, each a bit of its own: the filter editor lists them); TwoPairs is either two pair
    /// </summary>
    [Flags]
    public enum HandValues : long
    {
        None = 0L,
        Air = 1L << 0,
        Ahigh = 1L << 1,
        Khigh = 1L << 2,
        Qhigh = 1L << 3,
        J2High = 1L << 4,
        AirWithTwoOvercards = 1L << 5,
        AirWithOneOvercard = 1L << 6,
        AirWithNoOvercards = 1L << 7,
        TopPair = 1L << 8,
        MiddlePair = 1L << 9,
        LowPair = 1L << 10,
        TopPairTopKicker = 1L << 11,
        TopPairSecondKicker = 1L << 12,
        TopPairThirdOrLessKicker = 1L << 13,
        MiddlePairTopKicker = 1L << 14,
        OverPair = 1L << 15,
        PocketMiddlePair = 1L << 16,
        PocketLowPair = 1L << 17,
        HighTwoPair = 1L << 18,
        Straight = 1L << 19,
        Flush = 1L << 20,
        FullHouseOrQuads = 1L << 21,
        ComboDrawWithPair = 1L << 22,
        ComboDrawWithoutPair = 1L << 23,
        FlushDraw = 1L << 24,
        StraightDraw = 1L << 25,
        AhighFlushDraw = 1L << 26,
        Gutshot = 1L << 27,
        BackdoorFlushDraw = 1L << 28,
        TwoPairAndLowerOn4S = 1L << 29,
        TwoPairAndLowerOn4F = 1L << 30,
        LowTwoPair = 1L << 31,
        Trips = 1L << 32,
        Set = 1L << 33,
        TwoPairs = HighTwoPair | LowTwoPair
    }
}
