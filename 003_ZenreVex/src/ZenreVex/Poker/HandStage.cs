namespace ZenreVex.Poker
{
    public enum HandStage
    {
        Preflop = 0,
        PreFlop = Preflop,
        Postflop = 1,
        Flop = 2,
        Turn = 3,
        River = 4,
        Showdown = 5
    }
}
