namespace ZenreVex.Poker
{
    /// <summary>
    /// Postflop action rows of a player (first three actions)
    /// </summary>
    public enum PostflopActionRows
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
        X,
        XF,
        XC,
        XR,
        XCF,
        XCC,
        XCR,
        XRF,
        XRC,
        XRR,
        B,
        BF,
        BC,
        BR,
        BCF,
        BCC,
        BCR,
        BRF,
        BRC,
        BRR
    }
}
