/*
 * Builds one row of the replayer's hand list, summarising a hand from the view of a single focused
 * player. Fromhand copies the pot size and showdown flag from the hand, then picks the player
 * either by the given name or, when the name is null, by the hero set in config. If no player is
 * found, the player fields keep their defaults (false and 0).
 */
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Replayer
{
    /// <summary>
    /// Represents a replayer hand list item
    /// </summary>
    public class ReplayerHandListItem
    {
        private Hand hand;
        private PlayerInHand heroPlayer;
        private bool hasShowdown;
        private bool heroDidVpip;
        private double finalPot;
        private double heroAmountWon;

        public Hand Hand
        {
            get { return hand; }
            set { hand = value; }
        }

        public PlayerInHand FocusedPlayer
        {
            get { return heroPlayer; }
            set { heroPlayer = value; }
        }

        public bool HasShowdown
        {
            get { return hasShowdown; }
            set { hasShowdown = value; }
        }

        public bool HeroDidVpip
        {
            get { return heroDidVpip; }
            set { heroDidVpip = value; }
        }

        public double FinalPot
        {
            get { return finalPot; }
            set { finalPot = value; }
        }

        public double HeroAmountWon
        {
            get { return heroAmountWon; }
            set { heroAmountWon = value; }
        }

        /// <summary>
        /// Create replayer hand list item from hand object
        /// </summary>
        public static ReplayerHandListItem Fromhand(Hand hand, string heroname)
        {
            ReplayerHandListItem item = new ReplayerHandListItem
            {
                Hand = hand,
                FinalPot = hand.FinalPotSize,
                HasShowdown = hand.HasShowDown
            };

            // A null heroname means the configured hero is used; when the lookup yields null, the
            // item is returned with only hand-level data filled.
            item.FocusedPlayer = heroname != null ? hand.GetPlayer(heroname) : hand.HeroPlayerByConfig;

            if (item.FocusedPlayer == null)
                return item;

            item.HeroDidVpip = item.FocusedPlayer.DidVpip;
            // Winnings are recorded only for a player who voluntarily put money in, so otherwise
            // HeroAmountWon stays 0.
            if (item.FocusedPlayer.DidVpip)
                item.HeroAmountWon = item.FocusedPlayer.AmountWonInHand;

            return item;
        }
    }
}
