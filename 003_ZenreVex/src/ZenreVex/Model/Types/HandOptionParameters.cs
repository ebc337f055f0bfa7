namespace ZenreVex.Model
{
    /// <summary>
    /// Hand options of a filter; numbers 0-11 as in version 2.0
    /// </summary>
    public enum HandOptionParameters
    {
        BBLeft = 0,
        BBRight = 1,
        HeroOnBb = 2,
        HeroOnSB = 3,
        HeroOnSBOrBB = 4,
        ChipsumLeft = 5,
        ChipsumRight = 6,
        PlayersInHandLeft = 7,
        PlayersInHandRight = 8,
        IsZoom = 9,
        AnteLeft = 10,
        AnteRight = 11,
        BBHiddenRight = 12,
        BuyInHiddenRight = 13,
        FishOnBB = 14,
        FishOnSB = 15,
        FishOnSBorBB = 16,
        RegsOnBlinds = 17,
        SomebodyPostedBlindsOutOfQueue = 18,
        PlayersPosition = 19
    }
}
