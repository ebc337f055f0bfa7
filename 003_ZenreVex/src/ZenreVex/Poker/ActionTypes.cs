namespace ZenreVex.Poker
{
    /// <summary>
    /// Player action kinds; stored in 3 bits (BetSizingData mask)
    /// </summary>
    public enum ActionTypes
    {
        NoAction = 0,
        None = NoAction,
        NotSpecified = NoAction,
        Unknown = NoAction,
        Fold = 1,
        Check = 2,
        Call = 3,
        Bet = 4,
        Raise = 5,
        All_In = 6,
        Chat = 7,
        PostBB = 8,
        FOLD = Fold,
        CALL = Call,
        BET = Bet,
        RAISE = Raise
    }
}
