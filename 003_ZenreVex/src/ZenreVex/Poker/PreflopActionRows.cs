namespace ZenreVex.Poker
{
    /// <summary>
    /// Preflop action rows of a player (first three actions)
    /// </summary>
    public enum PreflopActionRows
    {
        None,
        F,
        C,
        CF,
        CC,
        CR,
        CCF,
        CCC,
        CCR,
        CRF,
        CRC,
        CRR,
        R,
        RF,
        RC,
        RR,
        RCF,
        RCC,
        RCR,
        RRF,
        RRC,
        RRR,
        X
    }
}
