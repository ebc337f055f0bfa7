namespace ZenreVex.Poker
{
    /// <summary>
    /// Streets of a hand; Flop..River are numbered so that (int)street - 2 is the street index
    /// </summary>
    public enum Streets
    {
        UNDEFINED = 0,
        Undecided = UNDEFINED,
        Preflop = 2,
        PreFlop = Preflop,
        Flop = 3,
        Turn = 4,
        River = 5
    }
}
