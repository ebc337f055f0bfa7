/*
 * Categories of preflop action a player faces, from unopened pots through limpers to raises.
 */
namespace ZenreVex.Poker
{
    public enum PreflopActionFacing
    {
        Unopened,
        BlindPostersOutOfQueue,
        OneLimper,
        TwoOrMoreLimpers,
        OneRaise,
        RaiseAndOneCall,
        RaiseAndTwoOrMoreCalls,
        TwoRaises,
        AllFoldedToBB,
        Other
    }
}
