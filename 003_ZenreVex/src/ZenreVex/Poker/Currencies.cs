namespace ZenreVex.Poker
{
    /// <summary>
    /// Currencies; stored in 3 bits of TournamentInfo
    /// </summary>
    public enum Currencies
    {
        Dollar = 0,
        USD = Dollar,
        Euro = 1,
        Pound = 2,
        Points = 3,
        PokerStarsCurrency = 4,
        PlayMoney = 5,
        REAL = PlayMoney,
        Chips = 6
    }
}
