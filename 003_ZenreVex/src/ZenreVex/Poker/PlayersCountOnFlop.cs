namespace ZenreVex.Poker
{
    public enum PlayersCountOnFlop
    {
        None = 0,
        Two = 1,
        Three = 2,
        FourOrMore = 3
    }
}
