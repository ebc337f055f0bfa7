/*
 * Turns a parsed hand into the ordered list of snapshots the replayer steps through. The list
 * holds an opening preflop snapshot with blinds and antes posted, one snapshot per action, a
 * board-dealing snapshot before each later street, and a closing snapshot after the last street.
 * Each snapshot clones the previous snapshot's seats and then changes only the acting seat, so
 * stacks, bets and folds carry forward. After the list is built, preflop snapshots for folds by
 * players without VPIP are dropped, indices are assigned, and seats may be rotated so the named
 * player sits on the configured seat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Poker;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Replayer
{
    public class ReplayHandStatesHelper
    {
        [MethodImpl( MethodImplOptions.NoInlining )]
        public static List<ReplayerHandState> GetStates(Hand hand, string nicknameOnPrefSeat)
        {
            var handStates = new List<ReplayerHandState>();

            var firstState = new ReplayerHandState
            {
                InitialPot = hand.GetInitialPot(),
                Pot = hand.M,
                PotInBB = hand.M / hand.BBAmount,
                Street = Streets.Preflop,
                IsFirstState = true,
                PotOdds = hand.FirstAction != null ? new PotOdds( hand.FirstAction.AmountToCall, hand.FirstAction.PotBeforeAction ) : null
            };
            // Seat numbers come out zero-based, because GetInitialSeatState subtracts one from the
            // player's seat number.
            firstState.Seats = hand.Players.Select( x => GetInitialSeatState( x, hand, firstState, nicknameOnPrefSeat ) ).ToList();

            bool isSeatNmbSetted = false;

            // If any seat number falls outside 0..TableSize-1, every seat is renumbered by its
            // index in hand.Players. The flag then turns off the preferred-seat rotation further
            // down.
            if ( firstState.Seats.Any( x => x.SeatNmb < 0 || x.SeatNmb >= hand.TableSize ) )
            {
                isSeatNmbSetted = true;

                foreach ( ReplayerSeatState seatState in firstState.Seats )
                {
                    seatState.SeatNmb = hand.Players.IndexOf( seatState.Player );
                }
            }

            firstState.InitialPotInBB = firstState.InitialPot / hand.BBAmount;

            handStates.Add( firstState );

            // handState always points at the most recent snapshot, and the next snapshot clones
            // its seats from it.
            var handState = firstState;
            ReplayerHandState currentHandState = null;

            // Declared outside the loops so the board-dealing snapshot after a street can keep
            // that street's last action.
            ActionInHand actionInHand = null;

            foreach (StreetData streetData in hand.StreetDatas)
            {
                for (int i = 0; i < streetData.Actions.Count; i++)
                {
                    actionInHand = streetData.Actions[i];
                    var nextAction = streetData.Actions.Count > i + 1 ? streetData.Actions[i + 1] : null;
                    currentHandState = new ReplayerHandState
                    {
                        BoardCards = hand.GetCardsOnBoard(streetData.Street),
                        InitialPot = (int)streetData.Street == (int)Streets.Preflop ? hand.GetInitialPot() : streetData.InitialPot,
                        Street = streetData.Street,
                        LastActionInHand = actionInHand
                    };
                    // Only the player of the next action on this same street is marked active, so
                    // the last action of a street leaves no seat active. DidActionLast is cleared
                    // on every clone and later set on the acting seat alone.
                    currentHandState.Seats = handState.Seats.Select( x => x.Clone().SetIsActive( nextAction != null && nextAction.Nickname == x.Nickname ).SetDidActionLast( false ).SetParenHandState( currentHandState ) ).ToList();
                    currentHandState.InitialPotInBB = currentHandState.InitialPot / hand.BBAmount;

                    var seatState = currentHandState.GetSeatState( actionInHand.Nickname );
                    seatState.LastAction = actionInHand;

                    // A raise's AmountEff is treated as the seat's total bet on the street, while
                    // other actions add to it. Example: a street starts with stack 100, the player
                    // bets 10 (stack 90, bet 10), then raises to 30, giving stack 100-30=70 and
                    // bet 30.
                    seatState.Stacksize = actionInHand.Type == ActionTypes.Raise ? seatState.InitialStacksizeOnStreet - actionInHand.AmountEff : seatState.Stacksize - actionInHand.AmountEff;
                    seatState.StacksizeInBB = seatState.Stacksize / hand.BBAmount;
                    seatState.IsFolded = actionInHand.Type == ActionTypes.Fold;
                    PlayerInHand player = hand.GetPlayer( actionInHand.Nickname );
                    seatState.IsCardsVisible = !seatState.IsFolded && player.PocketCards != null &&
                                               ( player.Nickname == nicknameOnPrefSeat
                                                    ? ConfigReplayer.I.ShowHerosCards
                                                    : ConfigReplayer.I.ShowOpponentsCards );
                    // A folded seat is neither visible nor hidden, so it draws no cards at all.
                    seatState.IsCardsHidden = !seatState.IsCardsVisible && !seatState.IsFolded;
                    seatState.LastActionType = actionInHand.Type;
                    seatState.BetAmount = actionInHand.Type == ActionTypes.Raise ? actionInHand.AmountEff : seatState.BetAmount + actionInHand.AmountEff;
                    seatState.BetAmountInBB = seatState.BetAmount / hand.BBAmount;
                    seatState.DidActionLast = true;
                    seatState.IsActive = false;

                    handStates.Add( currentHandState );
                    handState = currentHandState;

                    // Preflop seat bets already include posted blinds, so the blinds are taken off
                    // the street's starting pot and an out-of-queue big blind is taken off that
                    // seat's bet. Example: starting pot 3, SB 1, BB 2, and a raise to 6 gives
                    // 3-2-1+(1+2+6)=9.
                    currentHandState.Pot = (int)streetData.Street == (int)Streets.Preflop 
                                               ? streetData.InitialPot - hand.BBAmount - hand.SBAmount + currentHandState.Seats.Sum( x => x.BetAmount - ( hand.GetPlayer( x.Nickname ).PostedBigBlindOutOfQueue ? hand.BBAmount : 0 ) ) 
                                               : streetData.InitialPot + currentHandState.Seats.Sum( x => x.BetAmount );
                    currentHandState.PotInBB = currentHandState.Pot / hand.BBAmount;

                    // Pot odds are set only when the next actor faces a non-zero amount. Otherwise
                    // the property stays unset.
                    if (nextAction != null && !nextAction.AmountToCall.IsAlmostZero())
                    {
                        currentHandState.PotOdds = new PotOdds( nextAction.AmountToCall, nextAction.PotBeforeAction );
                    }
                }

                // This pass also covers the opening snapshot when the street is preflop. A
                // snapshot gets equities only when at least two seats that have not folded show
                // their cards. The equity list is indexed in the same order as seatStats.
                foreach ( ReplayerHandState handStateBeforeShowdown in handStates.Where( x => x.Street == streetData.Street ) )
                {
                    List<ReplayerSeatState> seatStats = handStateBeforeShowdown.Seats.Where( x => !x.IsFolded && x.IsCardsVisible && x.PocketCards != null ).ToList();
                    if ( seatStats.Count < 2 )
                    {
                        continue;
                    }

                    List<PocketCards> pockets = seatStats.Select( x => x.PocketCards ).ToList();
                    List<double> equities = AllinEvHelper.CalculateAllinEquity( pockets, hand.GetCardsOnBoard( streetData.Street )?.AggregateToStr( x => x.Abbreviation ) );
                    for (int i = 0; i < equities.Count; i++)
                    {
                        seatStats[i].EquityPercents = equities[i];
                    }
                }

                // A null next street means this was the last street, so the closing snapshot is
                // built instead.
                StreetData nextStreetData = hand.StreetDatas.NextTo( streetData );
                if ( nextStreetData != null)
                {
                    ReplayerHandState newState = new ReplayerHandState
                    {
                        BoardCards = hand.GetCardsOnBoard( nextStreetData.Street ),
                        Pot = nextStreetData.InitialPot,
                        PotInBB = nextStreetData.InitialPot / hand.BBAmount,
                        InitialPot = nextStreetData.InitialPot,
                        InitialPotInBB = nextStreetData.InitialPotInBB,
                        IsBoardDealingState = true,
                        Street = nextStreetData.Street,
                        LastActionInHand = actionInHand
                    };

                    newState.Seats = handState.Seats.Select( x => x.Clone().SetParenHandState( newState ) ).ToList();
                    handStates.Add( newState );

                    // Bets reset for the new street, and the first actor listed for it becomes
                    // active. Saving InitialStacksizeOnStreet here is what the raise stack formula
                    // relies on.
                    foreach (ReplayerSeatState seat in newState.Seats)
                    {
                        seat.BetAmount = 0;
                        seat.BetAmountInBB = 0;
                        seat.IsActive = nextStreetData.Actions.FirstOrDefault() != null && nextStreetData.Actions.First().Nickname == seat.Nickname;
                        seat.DidActionLast = false;
                        seat.InitialStacksizeOnStreet = seat.Stacksize;
                    }

                    handState = newState;
                }
                else
                {
                    // The closing pot is rebuilt from the final size in big blinds times the big
                    // blind.
                    var sdHandState = new ReplayerHandState
                    {
                        BoardCards = hand.GetCardsOnBoard(streetData.Street),
                        InitialPot = hand.FinalPotSizeInBB * hand.BBAmount,
                        InitialPotInBB = hand.FinalPotSizeInBB,
                        IsFinalState = true,
                        Street = handState.Street
                    };

                    handStates.Add( sdHandState );

                    // In the closing snapshot BetAmount shows the pot each seat won at showdown
                    // rather than a bet, and returned bets go back onto the stack. Every seat's
                    // cards are shown here when they are known.
                    foreach ( var seat in handState.Seats.Select( x => x.Clone().SetParenHandState( sdHandState ).SetDidActionLast( false ) ) )
                    {
                        seat.IsActive = false;
                        seat.BetAmount = seat.Player.PotWonAtSd;
                        seat.BetAmountInBB = seat.Player.PotWonAtSd / hand.BBAmount;
                        seat.IsCardsVisible = seat.PocketCards != null;
                        seat.IsChipsReturnedAtEnd = seat.Player.ReturnedBet > 0;
                        seat.AmountInWonPot = seat.Player.PotWonAtSd;
                        seat.Stacksize += seat.Player.ReturnedBet;
                        seat.StacksizeInBB = seat.Stacksize / hand.BBAmount;

                        sdHandState.Seats.Add( seat );
                    }
                }
            }

            // Check now the first player player (say he did only checks on streets then make a last check on street shows that he didnt made vpip)
            // In this case we want the The hand state with player asctions not the state where he is last player in action , so we will see the state where vpip was
            List<ReplayerSeatState> foldedAfterCheckSeats = new List< ReplayerSeatState >();
            // Works on a copy because handStates is changed while looping. Only per-action preflop
            // snapshots qualify, and each of them has exactly one seat with DidActionLast set, so
            // First finds a seat.
            foreach ( var preflopState in handStates.Where(x => !x.IsFirstState && !x.IsFinalState && x.Street == Streets.Preflop).ToList() )
            {
                var lastSeat = preflopState.Seats.First( x => x.DidActionLast );
                // The snapshot for a fold by a player who never put money in voluntarily is
                // dropped. The folded seat is held until the next preflop snapshot that is kept.
                if (lastSeat.LastActionType == ActionTypes.Fold && !lastSeat.Player.DidVpip)
                {
                    foldedAfterCheckSeats.Add( lastSeat );
                    handStates.Remove( preflopState );
                    continue;
                }

                if (foldedAfterCheckSeats.Count > 0)
                {
                    foreach (var foldedSeat in foldedAfterCheckSeats)
                    {
                        // The held folded seat object takes the place of that player's seat in the
                        // next kept snapshot, so the fold still shows there. Several folds in a
                        // row pile up until one snapshot is kept.
                        preflopState.Seats[preflopState.Seats.IndexOf( x => x.Nickname == foldedSeat.Nickname )] = foldedSeat;
                    }

                    foldedAfterCheckSeats.Clear();
                }
            }


            // Indices are assigned after removal so they stay contiguous from zero.
            for (int i = 0; i < handStates.Count; i++)
            {
                handStates[i].StateIndex = i;
            }

            if ( nicknameOnPrefSeat != null && !isSeatNmbSetted)
            {
                PlayerInHand playerInHand = hand.GetPlayer( nicknameOnPrefSeat );
                int preferedSeat = ConfigRooms.I.GetPreferedSeat( hand.TableSize, hand.Room );

                // A preferred seat of 0 means no rotation takes place.
                if (preferedSeat != 0)
                {
                    // Example: on a 6-max table with preferred seat 4 and the player's seat number
                    // 2, shift is 2, so zero-based seat 5 becomes 7 and wraps to 1. A shift of -3
                    // moves seat 1 to -2, which wraps to 4.
                    int shift = preferedSeat - playerInHand.SeatNmb;
                    if ( shift != 0 )
                    {
                        foreach ( ReplayerHandState state in handStates )
                        {
                            for (int i = 0; i < state.Seats.Count; i++)
                            {
                                ReplayerSeatState seat = state.Seats[i];
                                seat.SeatNmb += shift;
                                if ( seat.SeatNmb >= hand.TableSize )
                                {
                                    seat.SeatNmb -= hand.TableSize;
                                }
                                else if ( seat.SeatNmb < 0 )
                                {
                                    seat.SeatNmb = hand.TableSize + seat.SeatNmb;
                                }
                            }

                            // The list order is shifted by the same amount as the seat numbers.
                            state.Seats.Shift( shift );
                        }
                    }
                }
            }

            return handStates;
        }

        /// <summary>
        /// Builds one seat for the opening snapshot with blinds and ante already taken from the
        /// stack.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ReplayerSeatState GetInitialSeatState(PlayerInHand player, Hand hand, ReplayerHandState handState, string nicknameOnPreferedSeat)
        {
            ReplayerSeatState seat = new ReplayerSeatState
            {
                Nickname = player.Nickname,
                PocketCards = player.PocketCards,
                IsDealer = hand.Players.Count > 2 ? player.Position == Positions.BTN : player.Position == Positions.SB,
                BetAmount = (player.Position == Positions.BB ? Math.Min(hand.BBAmount, player.InitialStacksize) : 0) +
                            (player.Position == Positions.SB ? Math.Min(hand.SBAmount, player.InitialStacksize) : 0) +
                            (player.PostedBigBlindOutOfQueue ? hand.BBAmount : 0),
                SeatNmb = player.SeatNmb - 1,
                ParentHandState = handState
            };

            seat.Stacksize = player.InitialStacksize - seat.BetAmount - hand.Ante;
            // The first to act is the non-sitting-out player whose Position has the highest enum
            // value.
            seat.IsActive = player == hand.Players.Where(x => !x.IsSittingOut).WithMaxValue(x => (int)x.Position);
            seat.PocketCards = player.PocketCards;

            seat.BetAmountInBB = seat.BetAmount / hand.BBAmount;
            seat.StacksizeInBB = seat.Stacksize / hand.BBAmount;
            seat.IsCardsVisible = seat.PocketCards != null &&
                                  (player.Nickname == nicknameOnPreferedSeat ? ConfigReplayer.I.ShowHerosCards : ConfigReplayer.I.ShowOpponentsCards);
            seat.IsCardsHidden = !seat.IsCardsVisible;
            seat.Player = player;
            // Evaluates to null when no marker provider is registered or no marker exists for the
            // nickname.
            seat.ColorMarker = Workflow.Get < IColorMarkersProvider >()?.GetMarker( player.Nickname.ToNicknameRoom( hand.Room ), hand.GameTypeOption )?.ColorMarker?.Color;
            // Leaves out the ante but keeps the blinds, so a later preflop raise counts the blind
            // as part of the street bet. Example: a BB of 2 with stack 100 starts at 100 here and
            // 98 as Stacksize, and a raise to 6 leaves 94.
            seat.InitialStacksizeOnStreet = player.InitialStacksize - hand.Ante;

            return seat;
        }
    }
}
