using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// The action and hand stage a bet sizing option is kept under.
    /// </summary>
    public struct BetSizingOptionKey
    {
        public ActionTypes ActionType;
        public HandStage HandStage;
    }
}
