namespace ZenreVex.Poker
{
    /// <summary>
    /// Card suits
    /// </summary>
    public enum Suits
    {
        Clubs = 0,
        Diamonds = 1,
        Hearts = 2,
        Spades = 3
    }
}
