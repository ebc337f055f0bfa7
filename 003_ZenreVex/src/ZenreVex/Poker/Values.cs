namespace ZenreVex.Poker
{
    /// <summary>
    /// Card ranks as Card.Rank holds them
    /// </summary>
    public static class Values
    {
        public const int Ace = 14;
        public const int King = 13;
        public const int Queen = 12;
    }
}
