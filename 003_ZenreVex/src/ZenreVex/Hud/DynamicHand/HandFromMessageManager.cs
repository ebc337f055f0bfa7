/*
 * Builds live poker hand snapshots from a stream of dynamic messages. A start message creates a
 * Hand and fills it in from the table window title. It marks the hero, drops sitting-out players
 * and stores the hand under its game number. Action and deal messages look up that stored hand,
 * clone it, change the clone and store the clone in its place, so every call returns a fresh
 * snapshot. All of GetHand runs under one lock, and a per-game current street, set by deal
 * messages, decides which street an action is recorded on.
 */
using ClientServerCommon;
using Common;
using ZenreVex;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Hud;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Hud
{
    public partial class HandFromMessageManager
    {
        private readonly SideSoftware _sideSoftware;
        private readonly IHeronameProvider _heronameProvider;
        private readonly ITableTitleDataHelper _tableTitleDataHelper;
        private readonly IVerifyTableTitle _verifyTableTitle;

        /// <summary>
        /// Copied onto each new hand, and used as the last fallback key when the hero name is
        /// looked up in the room config.
        /// </summary>
        private Rooms _room;
        public Rooms Room
        {
            get { return _room; }
            set { _room = value; }
        }

        /// <summary>
        /// Guards both dictionaries below, since GetHand reads and replaces their entries.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// Latest snapshot per game number; storing a start hand first evicts any stored hand on
        /// the same table window.
        /// </summary>
        private Dictionary<long, Hand> _hands = new Dictionary<long, Hand>();
        /// <summary>
        /// Street that the next action message is recorded on, per game number; starts at preflop
        /// and is moved by deal messages.
        /// </summary>
        private Dictionary<long, Streets> _currentStreet = new Dictionary<long, Streets>();
        private ZoomTablesProvider _tablesProvider;

        /// <summary>
        /// Returns null when the start hand is rejected or when an action or deal refers to a game
        /// number with no stored hand, so a start message must come first. Any other message type
        /// throws.
        /// </summary>
        public Hand GetHand(DynamicMessagesSequence msg)
        {
            lock (_lock)
            {
                if (msg.Type == DynamicMessageTypes.StartHand)
                {
                    Hand hand = CreateHandFromStartMessage(msg.StartHandMessage);

                    // The title is re-read from the window until the verifier accepts it; if it
                    // still cannot be parsed, the hand is dropped below.
                    string title = new TableTitleReader().ReadTitleUntilVerified(() => { return WinApiHelper.GetWindowTitle(hand.TableHwnd); }, _verifyTableTitle, 50, 2000);
                    TableTitleData titleData = _tableTitleDataHelper.GetData(title);

                    // Returning here stores nothing, so later action and deal messages for this
                    // game also return null.
                    if (titleData == null)
                    {
                        LogSessions.Hud.LogWarning("titleData is null for " + title);
                        return null;
                    }

                    DynamicParseHelper.ReadTitleData(hand, titleData);

                    // Only Omaha hands, or titles parsed as hold'em, are kept.
                    if (hand.IsOmaha == false && titleData.IsHoldem == false)
                    {
                        LogSessions.Hud.LogWarning("DynamicHand not parsed becuase hand.IsOmaha == false && titleData.IsHoldem == false");
                        LogSessions.Hud.LogObjectValue("titleData", JsonHelper.Serialize(titleData));
                        return null;
                    }

                    var startHandMessageData = msg.StartHandMessage;

                    // The first non-null name wins: the message, then the provider, then the room
                    // config.
                    hand.Heroname = startHandMessageData.Heroname ?? _heronameProvider.GetHeroname() ?? ConfigRooms.I.GetHeroname(Room);
                    if (hand.Heroname != null)
                    {
                        var h = hand.Players.FirstOrDefault(x => x.Nickname == hand.Heroname);
                        if (h != null)
                        {
                            h.IsHero = true;
                            // A sitting-out hero is kept apart and leaves HasHero false. This
                            // check must run before the RemoveAll below, which drops that player
                            // from the list.
                            if (h.IsSittingOut)
                                hand.HeroPlayerSitOuted = h;
                            else
                            {
                                hand.HasHero = true;
                                hand.HeroPlayer = h;
                            }
                        }
                    }

                    hand.Players.RemoveAll(x => x.IsSittingOut);
                    hand.IsZoom = _tablesProvider.IsZoomTable(hand.TableHwnd) ?? false;

                    hand.StreetDatas = new List<StreetData>();
                    hand.StreetDatas.Add(new StreetData() { Street = Streets.Preflop });
                    // Actions that came bundled with the start message are all recorded on preflop
                    // and end the initial state.
                    if (msg.ContainsEarlyActions)
                    {
                        foreach (ActionMessageData actionMessageData in msg.Messages.OfType<ActionMessageData>())
                        {
                            ActionInHand action = new ActionInHand
                            {
                                Nickname = actionMessageData.Nickname,
                                Type = actionMessageData.ActionType,
                                Amount = actionMessageData.BetAmount,
                                Street = Streets.Preflop,
                            };
                            hand.IsInInitialState = false;
                            hand.GetOrCreateStreetData(Streets.Preflop).Actions.Add(action);
                        }
                    }

                    // Eviction uses the window handle, so a new hand on a table replaces the old
                    // one even though the game numbers differ.
                    _hands.RemoveAll(kv => (IntPtr)kv.Value.TableHwnd == hand.TableHwnd);
                    _hands.AddIfNotExists(hand.GameNumber, hand);
                    _currentStreet.AddIfNotExists(hand.GameNumber, Streets.Preflop);
                    // Computed last, after the title data, the zoom flag and the hero are set on
                    // the hand.
                    hand.GameTypeOption = GameTypeHelper.GetGameTypeOption(hand);

                    hand.IsStartupDynamicHand = true;
                    hand.SideSoftware = _sideSoftware;
                    hand.DynamicMessage = msg;

                    return hand;
                }
                else if (msg.Type == DynamicMessageTypes.Action)
                {
                    Hand hand = _hands.GetValue(msg.GameNumber);
                    if (hand == null)
                        return null;
                    // The cast assumes an action message's first item is an ActionMessageData; any
                    // other type throws.
                    ActionMessageData actionMessage = (ActionMessageData)msg.FirstMessage;
                    ActionInHand action = new ActionInHand
                    {
                        Nickname = actionMessage.Nickname,
                        Type = actionMessage.ActionType,
                        Amount = actionMessage.BetAmount,
                        Street = _currentStreet.GetValue(msg.GameNumber),
                    };
                    if (hand != null)
                    {
                        // The stored hand is cloned and not changed, so snapshots already returned
                        // to callers keep their old action lists.
                        Hand newHand = CloneHand(hand);
                        var actions = newHand.GetOrCreateStreetData(_currentStreet.GetValue(newHand.GameNumber)).Actions;

                        // On Pacific, a postflop raise on a street with no bet yet is recorded as
                        // a bet. For example, flop actions [check, raise] become [check, bet],
                        // while [bet, raise] are left as they are.
                        if (_sideSoftware.IsPacific() && action.Type == ActionTypes.Raise && _currentStreet.GetValue(newHand.GameNumber) != Streets.Preflop)
                        {
                            if (actions.All(x => x.Type != ActionTypes.Bet))
                                action.Type = ActionTypes.Bet;
                        }

                        actions.Add(action);
                        _hands.AddOrSet(hand.GameNumber, newHand);

                        newHand.DynamicMessage = msg;
                        return newHand;
                    }

                }
                else if (msg.Type == DynamicMessageTypes.Deal)
                {
                    Hand hand = _hands.GetValue(msg.GameNumber);
                    if (hand == null)
                        return null;
                    // The same cast assumption holds here, for DealMessageData.
                    DealMessageData dealMessage = (DealMessageData)msg.FirstMessage;

                    if (hand != null)
                    {
                        Hand newHand = CloneHand(hand);
                        var streetData = newHand.GetOrCreateStreetData(dealMessage.Street);
                        // From now on, action messages for this game are recorded on the dealt
                        // street.
                        _currentStreet[msg.GameNumber] = streetData.Street;

                        if (dealMessage.NewBoardCards?.Count > 0)
                        {
                            streetData.BoardCards.AddRange(dealMessage.NewBoardCards);
                            // For streets after the flop in enum order, the first new card is also
                            // kept as that street's card. The flop keeps only the card list.
                            if (dealMessage.Street > Streets.Flop)
                                streetData.BoardStreetCard = dealMessage.NewBoardCards[0];
                        }

                        _hands.AddOrSet(msg.GameNumber, newHand);

                        newHand.DynamicMessage = msg;
                        return newHand;
                    }
                }

                // Reached only for message types not handled above.
                throw new InvalidOperationException("position 1");
            }
        }

        /// <summary>
        /// Maps a start message to a fresh hand in its initial state. Sitting-out players are still
        /// included here, and GetHand removes them after it detects the hero.
        /// </summary>
        private Hand CreateHandFromStartMessage(StartHandMessageData msg)
        {
            if (msg == null)
                throw new ArgumentNullException(nameof(msg));

            return new Hand()
            {
                Room = Room,
                GameNumber = msg.GameNumber,
                IsDynamic = true,
                TableHwnd = msg.TableHwnd,
                SBAmount = msg.SBAmount,
                BBAmount = msg.BBAmount,
                Ante = msg.Ante,
                TableSize = msg.TableSize,
                IsInInitialState = true,
                Players = msg.Players.Select(x => new PlayerInHand(x.Nickname)
                {
                    IsSittingOut = x.IsSittingOut,
                    InitialStacksize = x.InitialStacksize,
                    Position = x.Position,
                    SeatNmb = x.SeatNmb
                })
                .ToList()
            };
        }

        /// <summary>
        /// Deep-copies players and actions and makes a new FoldedPlayers list. BoardCards is
        /// assigned by reference, so the clone and its source share each street's card list. Fields
        /// not listed, such as DynamicMessage and IsInInitialState, keep their defaults, and
        /// GetHand sets DynamicMessage on the clone.
        /// </summary>
        private Hand CloneHand(Hand a)
        {
            Hand newHand = new Hand()
            {
                Room = a.Room,
                GameNumber = a.GameNumber,
                IsDynamic = true,
                TableHwnd = a.TableHwnd,
                SBAmount = a.SBAmount,
                BBAmount = a.BBAmount,
                Ante = a.Ante,
                TableSize = a.TableSize,
                TableTitle = a.TableTitle,
                IsCap = a.IsCap,
                IsTourney = a.IsTourney,
                IsZoom = a.IsZoom,
                IsLimit = a.IsLimit,
                IsOmaha = a.IsOmaha,
                Heroname = a.Heroname,
                HasHero = a.HasHero,
                FoldedPlayers = a.FoldedPlayers.ToList(),
                TableName = a.TableName,
                GameTypeOption = a.GameTypeOption,
                TournamentInfo = a.TournamentInfo,
                SideSoftware = a.SideSoftware
            };

            newHand.Players = a.Players
            .Select(x => new PlayerInHand(null)
            {
                Nickname = x.Nickname,
                InitialStacksize = x.InitialStacksize,
                IsHero = x.IsHero,
                SeatNmb = x.SeatNmb,
                Position = x.Position,
                IsSittingOut = x.IsSittingOut
            })
            .ToList();

            // First cannot fail here in practice, because HasHero is set only when a
            // non-sitting-out player with the hero name was found, and such players are never
            // removed.
            newHand.HeroPlayer = newHand.HasHero ? newHand.Players.First(x => x.Nickname == newHand.Heroname) : null;
            if (newHand.HeroPlayer == null)
                newHand.HeroPlayerSitOuted = a.HeroPlayerSitOuted;

            newHand.StreetDatas = a.StreetDatas.Select(x => new StreetData()
            {
                Street = x.Street,
                BoardCards = x.BoardCards,
                BoardStreetCard = x.BoardStreetCard,
                Actions = x.Actions.Select(
                    y => new ActionInHand()
                    {
                        Nickname = y.Nickname,
                        Amount = y.Amount,
                        Type = y.Type,
                        Street = y.Street,
                    })
                    .ToList()
            })
            .ToList();

            return newHand;
        }
    }
}
