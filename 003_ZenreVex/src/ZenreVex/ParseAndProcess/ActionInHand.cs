/*
 * Holds one player's action in a hand together with a large set of derived values: pot and stack
 * ratios, position and player-type flags, raise and call possibilities, and references to other
 * actions. FromParsedData builds an instance from parsed input, filling only the core fields.
 * Every other property stays at its default until something assigns it, because nothing here
 * computes them. Equals matches the action against a text stamp, and ToString renders a similar
 * line for display.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenreVex.Poker;

#endregion

namespace ZenreVex.ParseAndProcess {
    // ReSharper disable once InconsistentNaming
    public partial class ActionInHand : IEquatable<string> {
        #region Fields

        /// <summary>
        /// Keeps the parsed source record the action was built from. FromParsedData sets it and
        /// copies its core fields, so the two can be compared later.
        /// </summary>
        public ActionParsedData ParsedData { get; set; }
        public ActionTypes Type { get; set; }
        public double Amount { get; set; }
        public double AmountEff { get; set; }
        public double AmountEffInBB { get; set; }
        public double AmountEffInM { get; set; }
        public Streets Street { get; set; }
        public string Nickname { get; set; }
        public int IndexOnStreet { get; set; }

        /// <summary>
        ///     2 or 3-letters abbreviation that will appear on replayer
        /// </summary>
        public string ShortAbbr { get; set; }

        public double AmountToPot { get; set; }

        public double AmountToInitialPot { get; set; }

        public double AmountToPrevAction { get; set; }

        public Positions Position { get; set; }

        public bool IsHero { get; set; }

        public double PotBeforeAction { get; set; }

        public double InitialPotOnStreet { get; set; }

        public double Stacksize { get; set; }

        public double StacksizeToInitialPot { get; set; }

        public double StacksizeInBB { get; set; }
        public double StacksizeInM { get; set; }
        public double EffStacksize { get; set; }

        public double EffStacksizeInBB { get; set; }
        public double EffStacksizeInM { get; set; }
        public double EffStacksizeToPot { get; set; }
        public double EffStacksizeToInitPot { get; set; }
        public double EffStacksizeToPrevAction { get; set; }
        public double EffStacksizeAmongVpiped { get; set; }
        public double EffStacksizeAmongVpipedInBB { get; set; }
        public double EffStacksizeAmongVpipedInM { get; set; }
        public bool IsAllin { get; set; }
        public bool IsAlmostAllin { get; set; }

        public bool IsReg { get; set; }
        public bool IsFish { get; set; }
        public bool IsFishOrAtLeast2RegsLeft { get; set; }
        public bool IsRegVsFishAction { get; set; }

        public bool IsHeroLeftInHand { get; set; }
        public bool IsHeroByConfigLeftInHand { get; set; }
        public bool DoesOnlyUserLeftAsOpponent { get; set; }
        public bool NotFoldHappedBefore { get; set; }

        public bool IsLastNotFoldActionOnStreet { get; set; }

        public bool IsInPositionToPlayersLeft { get; set; }
        public bool IsOutOfPositionToPlayersLeft { get; set; }
        public bool IsInPositionToPlayersVpiped { get; set; }
        public bool IsOutOfPositionToPlayersVpiped { get; set; }
        public bool IsLastPlayersActionOnStreet { get; set; }
        public bool IsFirstPlayersActionOnStreet { get; set; }

        /// <summary>
        /// References to other actions and players. They are null unless assigned, so check for
        /// null before following them.
        /// </summary>
        public ActionInHand NextPlayersAction { get; set; }

        public ActionInHand NextVpipedVillainsAction { get; set; }
        public ActionInHand PreviousNonFoldAction { get; set; }

        public bool IsNotFirstIn { get; set; }
        public bool IsRaisePossible { get; set; }
        public double AmountToCall { get; set; }

        public double BetAmountEff { get; set; }
        /// <summary>
        /// A byte, so the count is limited to the range 0 to 255.
        /// </summary>
        public byte PlayersLeftInHand { get; set; }

        /// <summary>
        /// Bet and raise size bounds share the Common.Range type. They are null until assigned.
        /// </summary>
        public Common.Range PossibleRaiseAmountRange { get; set; }
        public Common.Range PossibleBetAmountRange { get; set; }

        public bool IsCallNotAllinPossible { get; set; }
        public bool IsCallAllinPossible { get; set; }
        public bool IsRaiseNotAllinPossible { get; set; }

        /// <summary>
        /// Null until assigned, not an empty list.
        /// </summary>
        public List<string> VillainsLeftInHand { get; set; }

        public double AmountToEffectiveStack { get; set; }

        public PlayerInHand NextPlayerToAct { get; set; }

        public double InvestmentInHand { get; set; }

        public string PreviousActionStamp { get; set; }

        public string DynamicMessage { get; set; }

        public bool IsFirstRaiseActionOnStreet { get; set; }
        public bool IsFirstRaiseActionOnStreetPossible { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// The street is always Flop with this overload. The amountEff and nickname arguments are
        /// passed on unchanged, and both default to 0 and null.
        /// </summary>
        public ActionInHand(ActionTypes type, double amountEff = 0, string nickname = null) : this(type, amountEff, Streets.Flop, nickname) { }

        public static ActionInHand FromParsedData(ActionParsedData data) {
            // A null data argument throws here, on the first member read. A missing Amount becomes
            // 0 and a missing Type becomes ActionTypes.Unknown. Street and Nickname are copied as
            // they are.
            var action = new ActionInHand
            {
                Nickname = data.Nickname,
                Amount = data.Amount ?? 0,
                Type = (ActionTypes) (data.Type ?? ActionTypes.Unknown),
                Street = data.Street,
                ParsedData = data
            };

            return action;
        }

        /// <summary>
        /// The stamp is built from ShortAbbr, not from Type. If ShortAbbr has not been set, that
        /// slot is empty. Amount is formatted with the current culture, so whether 2.5 prints as
        /// "2.5" or "2,5" affects the match.
        /// </summary>
        public bool Equals(string other) {
            return other == $"{Nickname} {Street.ToShortAbbr()} {ShortAbbr} {Amount}";
        }

        /// <summary>
        /// Amount is formatted with the invariant culture, so 2.5 always prints as "2.5". The
        /// action abbreviation comes from Type.ToShortAbr() rather than from ShortAbbr.
        /// </summary>
        public override string ToString() {
            return $"{Nickname} {Street.ToShortAbbr()} {Type.ToShortAbr()} {Amount.ToString(System.Globalization.CultureInfo.InvariantCulture)}";
        }

        #endregion
    }
}
