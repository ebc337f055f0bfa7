namespace ZenreVex.Poker
{
    /// <summary>
    /// Poker hand categories, weakest first (compared by value)
    /// </summary>
    public enum PokerHands
    {
        HighCard = 0,
        Pair = 1,
        TwoPairs = 2,
        ThreeOfAKind = 3,
        Straight = 4,
        Flush = 5,
        FullHouse = 6,
        Quads = 7,
        StraightFlush = 8
    }
}
