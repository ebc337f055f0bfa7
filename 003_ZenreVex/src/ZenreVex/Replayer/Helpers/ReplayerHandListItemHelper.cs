/*
 * Turns parsed hands into replayer hand-list rows. Each row copies the hand's final pot and
 * showdown flag, then adds the hero's VPIP flag and winnings when a player matching the hero name
 * is found.
 */
using ZenreVex.ParseAndProcess;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZenreVex.Replayer.Helpers
{
    public class ReplayerHandListItemHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<ReplayerHandListItem> Convert(IEnumerable<Hand> hands, string heroname)
        {
            // Select is deferred, so each hand is converted only as the result is enumerated, and
            // again on every new enumeration.
            return hands.Select(x => Convert(x, heroname));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ReplayerHandListItem Convert(Hand hand, string heroname)
        {
            var model = new ReplayerHandListItem()
            {
                Hand = hand,
                FinalPot = hand.FinalPotSize,
                HasShowdown = hand.HasShowDown
            };

            var heroPlayer = hand.GetPlayer(heroname);
            // If the hero is not in this hand, HeroDidVpip and HeroAmountWon keep their default
            // values.
            if (heroPlayer != null)
            {
                model.HeroDidVpip = heroPlayer.DidVpip;
                // Winnings are copied only when the hero did VPIP. Otherwise HeroAmountWon stays
                // at its default even if the player has an amount won.
                if (heroPlayer.DidVpip)
                {
                    model.HeroAmountWon = heroPlayer.AmountWonInHand;
                }
            }

            return model;
        }
    }
}
