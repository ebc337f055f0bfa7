/*
 * Holds the display state of one seat at one point of a replayed hand: stack and bet in money and
 * big blinds, last action, cards, and result fields. Clone makes a shallow copy so each step can
 * hold its own seat snapshot. The Set methods return the same instance so they can be chained on a
 * fresh clone.
 */
using System.Runtime.CompilerServices;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using Common;

namespace ZenreVex.Replayer
{
    public class ReplayerSeatState : ICloneable<ReplayerSeatState>
    {
        /// <summary>
        /// Clone does not copy this link, so a clone must be attached to its own hand state, for
        /// example with SetParenHandState.
        /// </summary>
        public ReplayerHandState ParentHandState;

        public string Nickname { get; set; }

        public int SeatNmb { get; set; }

        public double Stacksize { get; set; }

        public double StacksizeInBB { get; set; }

        public double BetAmount { get; set; }

        public double BetAmountInBB { get; set; }

        public ActionTypes LastActionType { get; set; }

        public bool DidActionLast { get; set; }

        public bool IsDealer { get; set; }

        public bool IsCardsVisible { get; set; }

        public bool IsCardsHidden { get; set; }

        public PocketCards PocketCards { get; set; }

        public bool IsActive { get; set; }

        public bool IsFolded { get; set; }

        public PlayerInHand Player { get; set; } 

        /// <summary>
        /// Clone copies this field.
        /// </summary>
        public double InitialStacksizeOnStreet;

        public ActionInHand LastAction;

        public double? EquityPercents { get; set; }

        public double AmountInWonPot { get; set; }

        public bool IsChipsReturnedAtEnd { get; set; }

        public string ColorMarker { get; set; }

        /// <summary>
        /// The copy is shallow: PocketCards, Player and LastAction point to the same objects as in
        /// the original. EquityPercents, AmountInWonPot and IsChipsReturnedAtEnd are not copied and
        /// start at their defaults (null, 0, false).
        /// </summary>
        public ReplayerSeatState Clone()
        {
            var clone = new ReplayerSeatState
            {
                Nickname = Nickname,
                SeatNmb = SeatNmb, 
                Stacksize = Stacksize, 
                StacksizeInBB = StacksizeInBB, 
                BetAmount = BetAmount, 
                BetAmountInBB = BetAmountInBB,
                LastActionType = LastActionType,
                DidActionLast = DidActionLast,
                IsDealer = IsDealer,
                IsCardsVisible = IsCardsVisible,
                IsCardsHidden = IsCardsHidden,
                PocketCards = PocketCards,
                IsActive = IsActive,
                IsFolded = IsFolded,
                Player = Player,
                InitialStacksizeOnStreet = InitialStacksizeOnStreet,
                LastAction = LastAction,
                ColorMarker = ColorMarker
            };

            return clone;
        }

        public ReplayerSeatState SetIsActive(bool value)
        {
            IsActive = value;
            return this;
        }
        public ReplayerSeatState SetDidActionLast(bool value)
        {
            DidActionLast = value;
            return this;
        }
        /// <summary>
        /// This returns the same instance, so it can be chained after Clone.
        /// </summary>
        public ReplayerSeatState SetParenHandState(ReplayerHandState value)
        {
            ParentHandState = value;
            return this;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Player must be set, as its Nickname is read here rather than this seat's own
            // Nickname property.
            return $"Seat {SeatNmb}:{Player.Nickname} ({Stacksize}) -> {BetAmount}";
        }
    }
}
