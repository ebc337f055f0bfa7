using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex
{
    public partial class HandAnalyzer
    {
        /// <summary>
        /// Prepares the hand for checking filters: the action sequences of each street, the hand strength of each
        /// player and where the hero sits. actionStatRanges checks the stat ranges of the filters' actions (null: not checked).
        /// </summary>
        public HandAnalyzer(Hand hand, IActionHitsStatRanges actionStatRanges = null)
        {
            this.hand = hand;
            this.actionStatRanges = actionStatRanges;
            subActions = ActionSubsBuilder.BuildSubs(hand.StreetDatas);
            handStrengthAnalyzer = new HandStrengthAnalyzer(hand);

            HeroPlayer = hand.HeroPlayer;
            IsHeroInHand = HeroPlayer != null;
            IsHeroOnBB = HeroPlayer != null && HeroPlayer.Position == Positions.BB;
            IsHeroOnSB = HeroPlayer != null && HeroPlayer.Position == Positions.SB;
            IsHeroOnSBorBB = IsHeroOnBB || IsHeroOnSB;
        }
    }
}
