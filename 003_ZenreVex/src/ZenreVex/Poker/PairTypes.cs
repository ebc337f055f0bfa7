namespace ZenreVex.Poker
{
    /// <summary>
    /// Kind of a player's pair against the board (PairEvaluate)
    /// </summary>
    public enum PairTypes
    {
        TopPair,
        MiddlePair,
        LowPair,
        OverPair,
        PocketMiddlePair,
        PocketLowPair
    }
}
