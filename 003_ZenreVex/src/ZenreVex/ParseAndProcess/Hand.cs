/*
 * Turns a parsed poker hand history into a Hand and works out per-action, per-player and per-hand
 * statistics from it. The static factories parse text through ParseHelper, build a Hand and hand
 * it to Process with a reg helper; most of them log failures and return null, while the OrThrow
 * variants let failures through. Process may run only once per instance. It checks its inputs and
 * assigns positions from the big-blind poster. It then walks every street's actions, keeping a
 * per-nickname CurrentActionData map of live stacks and bets plus running pot totals. After that
 * it settles uncalled bets, end stacks, next-hand estimates, rake shares, tournament places and
 * all-in EV through side pots. The helper methods below it read players, streets and actions from
 * the processed hand, or trim its actions and streets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using ZenreVex.Poker;
using System.Runtime.CompilerServices;
using ZenreVex.Hud;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Model;
using Range = ZenreVex.Common.Range;

// ReSharper disable LoopCanBeConvertedToQuery
namespace ZenreVex.ParseAndProcess
{
    public partial class Hand
    {
        /// <summary>
        /// One shared parser instance used by every factory below that parses raw text.
        /// </summary>
        private static readonly ParseHelper parseHelper = new ParseHelper();
        /// <summary>
        /// Resolved once when the type initializes. Factories use it whenever a caller passes a
        /// null IRegHelper, so Process always receives a non-null helper from them.
        /// </summary>
        private static readonly IRegHelper iRegHelperDefault = Workflow.Get<IRegHelper>();

        /// <summary>
        /// Filled in Process with one entry per player. The value is true when the player is
        /// HeroPlayerByConfig or the reg helper reports the nickname as a reg for this room and
        /// game type. Every action and player reads it by nickname. Two players with the same
        /// nickname make Add throw, and that aborts processing.
        /// </summary>
        [Initial]
        [Converter(typeof(DictionaryLogConverter<string, bool>))]
        public Dictionary<string, bool> DicNickname_IsReg = new Dictionary<string, bool>();

        /// <summary>
        /// Players are appended in the order they fold during the action loop of Process, so the
        /// list also records fold order.
        /// </summary>
        [Dynamic]
        [Converter(typeof(ListLogConverter))]
        public List<PlayerInHand> FoldedPlayers = new List<PlayerInHand>();

        /// <summary>
        /// Parses through the static dynamic parser and returns null when it yields nothing.
        /// Otherwise it builds a dynamic Hand and processes it with the given helper. Unlike the
        /// other factories, a null helper is not replaced by the default: Process throws
        /// ArgumentNullException, which falls into the general catch below, is logged and produces
        /// null.
        /// </summary>
        public static Hand FromPartyPokerDynamicHhOrCatch(string hh, IRegHelper iRegHelper)
        {
            var parsedHand = ParseHelper.ParsePartyPokerDynamicOrCatch(hh);

            if(parsedHand == null)
                return null;

            Hand hand;

            try
            {
                hand = new Hand(parsedHand, true).Process(iRegHelper);
            }
            catch (HandProcessingException)
            {
                // Process has already logged HandProcessingException before throwing it, so it is
                // swallowed silently here; any other exception is logged once through
                // LogExceptionUnique.
                return null;
            }
            catch (Exception ex)
            {
                LogSessions.Main.LogExceptionUnique("in Hand.FromPartyPokerDynamicHhOrCatch", ex);
                return null;
            }

            return hand;
        }

        /// <summary>
        /// Wraps the text in a StringBuilder and delegates to the catching overload, so failures
        /// give null instead of an exception.
        /// </summary>
        public static Hand FromHandHistory(string hh, List<string> strokes = null, IRegHelper iRegHelper = null, Rooms? room = null, bool isDynamic = false)
        {
            return FromHandHistory(new StringBuilder(hh), strokes, iRegHelper, room, isDynamic);
        }

        /// <summary>
        /// No try block: parse errors and HandProcessingException reach the caller. A null helper
        /// is replaced with the shared default.
        /// </summary>
        public static Hand FromHandHistoryOrThrow(string hh, List<string> strokes = null, IRegHelper iRegHelper = null, Rooms? room = null, bool isDynamic = false)
        {
            return new Hand(parseHelper.Parse(hh, strokes, room), isDynamic).Process(iRegHelper ?? iRegHelperDefault);
        }

        public static Hand FromHandHistoryOrThrow(StringBuilder hh, List<string> strokes = null, IRegHelper iRegHelper = null, Rooms? room = null, bool isDynamic = false)
        {
            return new Hand(parseHelper.Parse(hh, strokes, room), isDynamic).Process(iRegHelper ?? iRegHelperDefault);
        }

        /// <summary>
        /// Builds the Hand without calling Process, as non-dynamic. When no strokes are given they
        /// are split from the text here, whereas the other factories pass a null strokes list
        /// straight to Parse.
        /// </summary>
        public static Hand FromHandHistoryUnprocessed(StringBuilder hh, List<string> strokes = null, bool isPartial = false, Rooms? room = null)
        {
            return new Hand(parseHelper.Parse(hh, strokes ?? hh.GetStrokes(), room), false, isPartial);
        }

        /// <summary>
        /// Main catching factory used by the string overload and by CloneByParsingHh; returns null
        /// whenever parsing or processing throws.
        /// </summary>
        public static Hand FromHandHistory(StringBuilder hh, List<string> strokes = null, IRegHelper iRegHelper = null, Rooms? room = null, bool isDynamic = false, bool isPartial = false)
        {
            try
            {
                return new Hand(parseHelper.Parse(hh, strokes, room), isDynamic, isPartial).Process(iRegHelper ?? iRegHelperDefault);
            }
            catch (HandProcessingException) { }
            catch (Exception ex)
            {
                LogSessions.Main.LogExceptionUnique("in Hand.FromHandHistory", ex);
            }

            return null;
        }

        /// <summary>
        /// The BOM is stripped from both the text given to the builder and the text split into
        /// strokes, so the two inputs match. IdInDatabase is set in the object initializer before
        /// Process runs, so the id is already on the instance that a HandProcessingException
        /// carries.
        /// </summary>
        public static Hand FromDatabaseHh(int handDatabaseId, Rooms room, string hh, IRegHelper iRegHelper = null)
        {
            try
            {
                return new Hand(parseHelper.Parse(new StringBuilder(hh.RemoveBOM()), hh.RemoveBOM().GetStrokes(), room), false)
                {
                    IdInDatabase = handDatabaseId,
                }.Process(iRegHelper ?? iRegHelperDefault);
            }
            catch (HandProcessingException) { }
            catch (Exception ex)
            {
                LogSessions.Main.LogExceptionUnique("in Hand.FromDatabaseHh", ex);
            }

            return null;
        }

        /// <summary>
        /// Copies the parse result into the hand's properties, filling missing values with
        /// fallbacks: current time for the date, zero for blinds and ante, false for flags and seat
        /// 0 for the button. Currency is Chips for tournaments, otherwise the parsed currency when
        /// it is present and nonzero, otherwise USD. TableSize falls back to EstimateTableSize.
        /// </summary>
        private void TransferParseResult(HandParseResult parseResult)
        {
            Room = parseResult.Room;
            HH = parseResult.Hh;
            DatePlayed = parseResult.DatePlayed ?? DateTime.Now;
            GameNumber = parseResult.GameNumber;

            SBAmount = parseResult.SBAmount ?? 0;
            BBAmount = parseResult.BBAmount ?? 0;
            Ante = parseResult.Ante ?? 0;
            Currency = parseResult.IsTourney ?? false
                ? Currencies.Chips
                : parseResult.Currency.HasValue && parseResult.Currency.Value != 0 ? parseResult.Currency.Value : Currencies.USD;

            TableSize = parseResult.TableSize ?? EstimateTableSize(parseResult);

            TableName = parseResult.TableName;
            Heroname = parseResult.HeroName;

            IsTourney = parseResult.IsTourney ?? false;
            IsOmaha = parseResult.IsOmaha ?? false;
            IsLimit =  parseResult.IsLimit ?? false;
            IsZoom = parseResult.IsZoom ?? false;
            IsCap = parseResult.IsCap ?? false;
            IsPotLimit = parseResult.IsPotLimit ?? false;

            ButtonSeatNmb = parseResult.ButtonSeatNmb ?? 0;
            IsAnonimousTable = parseResult.IsAnonimousTable ?? false;
            ContainsRunItTwice = parseResult.ContainsRunItTwice ?? false;

            // This sets the special-tournament entry on the parse result's own TournamentInfo
            // before HandTournamentInfo is built from it. The entry is the first one for this room
            // whose buy-in, rake and currency all match. When the room has no list, the
            // null-conditional leaves it null.
            parseResult.TournamentInfo.SpecialTournamentInfo = SpecialTournamentsHelper.GetSpecialTournaments(Room)?.FirstOrDefault(x =>
                x.BuyIn == parseResult.TournamentInfo.BuyIn && x.Rake == parseResult.TournamentInfo.Rake && x.Currency == parseResult.TournamentInfo.Currency);
            TournamentInfo = HandTournamentInfo.FromParsedData(parseResult.TournamentInfo, parseResult.TableSize);
            TableNumber = parseResult.TableNumber;

            // Preliminary value only; Process recomputes CapAmount from IsCap.
            CapAmount = BBAmount * 20;
            Players = parseResult.PlayersParseData.ToList(PlayerInHand.FromParsedData);
            StreetDatas = parseResult.StreetsParseData.ToList(StreetData.FromParsedData); 

            HasHero = parseResult.HeroName != null;

            Heroname = parseResult.HeroName;
            // First throws when the parsed hero name is not among the parsed players, so a
            // hero-bearing parse must include the hero's seat.
            if (HasHero)
                HeroPlayer = Players.First(x => x.Nickname == Heroname);

            Converter = parseResult.Converter;
            HhFormatRoom = parseResult.HhFormatRoom;
        }

        /// <summary>
        /// Do all calculations needed for analysing hand
        /// </summary>
        public Hand Process(IRegHelper iRegHelper)
        {
            // The null check and the already-processed check run before IsProcessed is set and
            // outside the try block. They throw plain exceptions rather than
            // HandProcessingException.
            if (iRegHelper == null)
                throw new ArgumentNullException("iRegHelper");

            if(IsProcessed)
                throw new InvalidOperationException("Hand is already processed");

            // Set before any work is done, so a hand whose processing failed still counts as
            // processed and cannot be processed again.
            IsProcessed = true;

            try
            {
                // These checks run inside the try block, so they reach callers wrapped in
                // HandProcessingException. A zero BBAmount would make every InBB ratio below
                // infinite.
                if (Players.Count == 1)
                    throw new InvalidOperationException("Players.Count == 1");

                if(GameTypeOption == null)
                    throw new InvalidOperationException("GameTypeOption is null");

                if (BBAmount.IsAlmostZero())
                    throw new InvalidOperationException("BBAmount is zero");

                if (!IsDynamic)
                    DatePlayed = TimeShiftHelper.GetShifted(DatePlayed, Room);

                // M is the pot before any voluntary action: one ante per player plus both blinds.
                // For example, 6 players with ante 0.1, SB 0.5 and BB 1 give 0.6 + 1 + 0.5 = 2.1.
                // Players.Count is taken here, before sitting-out players are removed on the next
                // lines.
                M = (Players.Count * Ante + BBAmount + SBAmount).RoundDeviation();
                // In cap games the cap is 20 big blinds (BB 1 gives 20). Otherwise it is
                // double.MaxValue, so the later Math.Min calls against CapAmount leave stacks
                // unchanged.
                CapAmount = (IsCap ? BBAmount * 20 : double.MaxValue).RoundDeviation();

                if (!IsTourney) 
                    RemoveSitoutedPlayers();

                // Applies only to complete, non-partial cash hands that have street data. The
                // negated condition is true when HhFormatRoom is one of the four listed values or
                // a Converter is present. In that case, players who posted neither blind first and
                // never appear among the first street's actions are dropped.
                if (!IsDynamic && !IsPartial && !IsTourney && StreetDatas != null && StreetDatas.Count > 0)
                {
                    if (!(
                        HhFormatRoom != Rooms.PartyPoker &&
                        HhFormatRoom != Rooms.Winamax && 
                        HhFormatRoom != Rooms.WinningPokerNetwork &&
                        HhFormatRoom != Rooms.Pacific &&
                        Converter == null))
                    {
                        Players.RemoveAll(x => !x.PostedBigBlindFirst && !x.PostedSmallBlindFirst && !StreetDatas.First().Actions.Any(y => y.Nickname == x.Nickname));
                    }
                }

                // Sorts players by SeatNmb. The position assignment below treats list order as
                // seat order.
                Players.Sort(new ComparerLamda<PlayerInHand>(x => x.SeatNmb, x => x.SeatNmb.GetHashCode(), true));

                // Positions are assigned for every non-dynamic hand, and also for dynamic hands in
                // the one HhFormatRoom checked here.
                if (!IsDynamic || HhFormatRoom == Rooms.PartyPoker)
                {
                    // determining who is posted BB first in this hand and shifting position accordingly
                    var playerWhoPostedBBFirstIndex = Players.IndexOf(x => x.PostedBigBlindFirst);
                    // When nobody is flagged as posting the big blind first, the BB is taken to
                    // sit two places after the dealer, or one place heads-up, wrapping round the
                    // list. With 6 players and the dealer at index 4, the BB index becomes 6,
                    // which wraps to 0; heads-up with the dealer at index 1 gives 2, which wraps
                    // to 0.
                    if (playerWhoPostedBBFirstIndex == -1)
                    {
                        var dealerIndex = Players.IndexOf(x => x.SeatNmb == ButtonSeatNmb);
                        playerWhoPostedBBFirstIndex = dealerIndex + (Players.Count > 2 ? 2 : 1);
                        if (playerWhoPostedBBFirstIndex >= Players.Count)
                            playerWhoPostedBBFirstIndex -= Players.Count;
                    }

                    if (playerWhoPostedBBFirstIndex == -1)
                        throw new InvalidOperationException("Can't find BB position");

                    // Each player gets a single-bit Position value equal to its distance back from
                    // the BB index. The BB gets bit 0, the player just before it bit 1, and so on,
                    // wrapping past index 0. With 6 players and the BB at index 0, index 5 gets 1
                    // << 1 and index 4 gets 1 << 2.
                    for (var i = 0; i < Players.Count; i++)
                    {
                        var player = Players[i];
                        player.PositionIndex = i;
                        player.Position = (Positions) (playerWhoPostedBBFirstIndex - i >= 0
                                                           ? 1 << (playerWhoPostedBBFirstIndex - i)
                                                           : 1 << (Players.Count + playerWhoPostedBBFirstIndex - i));
                        // this is Party Tourney issue
                        if (HhFormatRoom == Rooms.PartyPoker && IsTourney)
                        {
                            if(player.Position == Positions.BB)
                                Players[i].PostedBigBlindFirst = true;
                            else if(player.Position == Positions.SB)
                                Players[i].PostedSmallBlindFirst = true;
                        }
                        // Heads-up, the SB holds the dealer button; at larger tables the BTN does.
                        player.IsDealer = Players.Count == 2 ? player.Position == Positions.SB : player.Position == Positions.BTN;
                    }
                }

                // A hero name configured for the room takes precedence over the parsed hero. If
                // that configured name is not seated, HeroPlayerByConfig is null; a blank
                // configured name falls back to HeroPlayer.
                var heronameInConfig = Config.ConfigRooms.I.GetHeroname(Room);
                HeroPlayerByConfig = string.IsNullOrWhiteSpace(heronameInConfig) ? HeroPlayer : Players.FirstOrDefault(x => x.Nickname == heronameInConfig);

                // curData holds the live state of each player still in the hand, keyed by
                // nickname. Folds remove entries, so its count is the number of players left.
                // orderedPositions likewise keeps the positions of unfolded players for the
                // in-position checks.
                var curData = new Dictionary<string, CurrentActionData>();
                var orderedPositions = new List<Positions>();
                //=========================================================
                // process all players
                // define stats for each player 
                foreach (var player in Players)
                {
                    player.InitialStacksizeInBB = (player.InitialStacksize/BBAmount).RoundDeviation();
                    player.InitialStacksizeInM = (player.InitialStacksize / M).RoundDeviation();

                    // Counts players who are not sitting out; in tournaments every player counts.
                    if (!player.IsSittingOut || IsTourney)
                        ActivePlayersCount++;

                    Chipsum += player.InitialStacksize;

                    double investmentInHand = 0;
                    // Forced money already in the pot. The BB posts BBAmount, the SB posts
                    // SBAmount only when flagged as posting it first, everyone pays the ante, and
                    // out-of-queue blinds are added on top. With ante 0.1 and BB 1, a
                    // middle-position player who posted the BB out of queue has 0.1 + 1 = 1.1 in.
                    investmentInHand = ((player.Position == Positions.BB ? BBAmount : player.Position == Positions.SB && player.PostedSmallBlindFirst ? SBAmount : 0) + Ante).RoundDeviation();
                    if (player.PostedBigBlindOutOfQueue)
                        investmentInHand += BBAmount;
                    if (player.PostedSmallBlindOutOfQueue)
                        investmentInHand += SBAmount;

                    // Stacksize is what remains after forced money. BetAmount is the live bet that
                    // counts toward calls; it leaves out the ante and any out-of-queue small
                    // blind, which are dead money. A player with ante 0.1 who posted both blinds
                    // out of queue (SB 0.5, BB 1) invests 1.6 but has a live bet of 1.
                    // InitialStacksizeOnStreet only leaves out the ante.
                    curData.Add(player.Nickname, new CurrentActionData
                    {
                        Player = player,
                        Stacksize = (player.InitialStacksize - investmentInHand).RoundDeviation(),
                        BetAmount = (investmentInHand - Ante - (player.PostedSmallBlindOutOfQueue ? SBAmount : 0)).RoundDeviation(),
                        InitialStacksizeOnStreet = (player.InitialStacksize - Ante).RoundDeviation(),
                    });

                    player.InvestmentInHand = investmentInHand;

                    if (player.IsCardsKnown)
                    {
                        HasKnownCards = true;
                        player.PreflopCardsNmb = player.PocketCards.GetPreflopCellNmb();
                    }

                    player.ActionStamps = new Dictionary<Streets, string>();
                    player.IsHero = player.Nickname == Heroname;
                    if (player.IsHero)
                    {
                        HeroPosition = player.Position;
                        // The hero's next-hand position is derived from the current player count;
                        // it feeds IsInPositionToHeroInNextHand at the end of Process.
                        HerosPositionInNextHand = HeroPosition.GetNextPosition(Players.Count);
                    }
                    DicNickname_IsReg.Add(player.Nickname, iRegHelper != null && (player == HeroPlayerByConfig || iRegHelper.IsReg(player.Nickname, Room, GameTypeOption)));

                    // Defaults that the street loop overwrites: LastActionStreet is set on every
                    // action, and LastSeenStreet on every postflop street the player is still in
                    // for.
                    player.LastActionStreet = Streets.River;
                    player.LastSeenStreet = Streets.Preflop;

                    if (player.PostedBigBlindOutOfQueue)
                        SomebodyPostedBbOutOfQueue = true;

                    // PlayerOnBB is needed later when everyone folds to the big blind.
                    switch (player.Position)
                    {
                        case Positions.BB:
                            PlayerOnBB = player;
                            break;
                    }

                    // This runs after the player's curData entry is built, so in this format the
                    // extra small blind raises only InvestmentInHand and not the live stack or
                    // bet.
                    if (HhFormatRoom == Rooms.Winamax && player.PostedSmallBlindFirst && player.Position != Positions.SB)
                        player.InvestmentInHand += SBAmount;

                    orderedPositions.Add(player.Position);
                }

                // The player with the largest Position value, the farthest from the BB under the
                // bit scheme above, is marked as first to act.
                FirstPlayerToAct = Players.WithMaxValue(x => x.Position);
                FirstPlayerToAct.IsFirstToActInHand = true;

                // Both pots start at M. After each street, potBeforeAction is reset to zero, while
                // streetPot carries forward into the next street less an approximate rake.
                double potBeforeAction = M, streetPot = M;
                var notFoldedPlayers = new HashSet<string>();
                var actionsByPlayers = new Dictionary<string, List<ActionInHand>>();

                // A hand with no streets, or with no actions on its first street, is in its
                // initial state.
                IsInInitialState = StreetDatas.Count == 0 || StreetDatas[0].Actions.Count == 0;
                // These flags record whether the hero, and the configured hero, are still in. Each
                // action is stamped with the value before its own fold is applied.
                bool heroLeftInHand = HasHero, heroByConfigLeftInHand = HeroPlayerByConfig != null;

                // Preflop escalation state: the first raise is the open, the second the 3-bet, and
                // any later raise sets the cold 4-bet flag.
                bool preflopPotWasOpen = false, preflopPotWas3bet = false, preflopPotWasCold4bet = false;

                foreach (var streetData in StreetDatas)
                {
                    LastStreet = streetData.Street;

                    // summarise board cards
                    if (streetData.BoardCards != null)
                        Board += streetData.BoardCards.AggregateToStr(x => x.Abbreviation);

                    // Exactly two live players at the flop marks everyone still in as heads-up on
                    // the flop.
                    if (streetData.Street == Streets.Flop && curData.Count == 2)
                        curData.ForEach(x => x.Value.Player.WasHuOnFlop = true);

                    if (streetData.Street != Streets.Preflop)
                        curData.ForEach(x => x.Value.Player.LastSeenStreet = streetData.Street);

                    // calculate only street fields and skip action calculations if there are no actions 
                    if (streetData.Actions.Count == 0)
                    {
                        // only if street datas are dynamically changing and all calculated streeets are empty we do this (PartyPoker bug)
                        if (IsDynamic && streetData.Street != Streets.Preflop)
                        {
                            // For dynamic postflop streets with no actions yet, the previous
                            // street's last action learns who acts next: the unfolded player with
                            // the largest DistanceToBtn.
                            var prevStreetData = StreetDatas.PreviousTo(streetData);
                            if (prevStreetData.Actions.Count > 0)
                            {
                                prevStreetData.Actions.Last().NextPlayerToAct = Players.Where(x => !x.IsFolded).WithMaxValue(x => x.Position.DistanceToBtn());
                            }
                        }
                        // if hand is not dynamic and not in playersInitialState
                        if (streetData.Street != Streets.Preflop && !IsDynamic)
                        {
                            // For complete hands, an empty postflop street opens with the running
                            // pot less every bet returned to its bettor.
                            streetData.InitialPot = streetPot;
                            Players.Where(x => x.ReturnedBet > 0).ForEach(x => streetData.InitialPot -= x.ReturnedBet);
                            streetData.InitialPotInBB = (streetData.InitialPot / BBAmount).RoundDeviation();
                        }

                        // An empty preflop still counts one player on the street.
                        if (streetData.Street == Streets.Preflop)
                            streetData.PlayersCount++;

                        continue;
                    }

                    LastStreetWithAction = streetData.Street;
                    var playersOnStreet = new List<string>();

                    streetData.InitialPot = streetPot;
                    streetData.InitialPotInBB = (streetPot/BBAmount).RoundDeviation();

                    var currentStreet = streetData.Street;

                    // On postflop streets, street-start stacks are reset to the current live
                    // stacks, so effective stacks are measured from the start of this street.
                    if(streetData.Street != Streets.Preflop)
                    {
                        foreach (var cad in curData)
                        {
                            cad.Value.InitialStacksizeOnStreet = cad.Value.Stacksize;
                        }
                    }

                    // on PartyPoker players who didn't vpip preflop are removed from the action data on postflop streets
                    if (HhFormatRoom == Rooms.PartyPoker && streetData.Street != Streets.Preflop)
                    {
                        foreach (var player in Players.Where(x => !x.DidVpip))
                        {
                            curData.RemoveIfExists(player.Nickname);
                        }
                    }

                    bool heroLeft = false;
                    ActionInHand previousNotFoldAction = null;

                    bool somebodyOpenedPot = false;
                    bool raiseActionHappened = false;

                    // These two values track the minimum raise. potToWinImmitation is the largest
                    // bet so far and totalBetOnStreet the largest raise increment; preflop both
                    // start at one BB. With BB 1, a raise to 3 makes the increment max(1, 3 − 1) =
                    // 2 and the largest bet 3, so the next minimum raise is 2 + 3 = 5.
                    double potToWinImmitation = streetData.Street == Streets.Preflop ? BBAmount : 0;
                    double totalBetOnStreet = (int) streetData.Street == (int) Streets.Preflop ? BBAmount : 0;
                    // Counts bets and raises on this street; limit games allow another raise only
                    // while this is below 4.
                    int raiseActionsCount = 0;
                    // Accumulates the short abbreviations of preflop actions in order. Each action
                    // receives the stamp of everything before it, and the first action receives
                    // null.
                    string previousActionStamp = null;
                    // False on preflop. On postflop streets it stays true until the first action
                    // that is neither a fold nor a check, so it means no bet has been made yet on
                    // this street.
                    bool isLocalPreflop = streetData.Street != Streets.Preflop;

                    // action cycle
                    for (var actionIndex = 0; actionIndex < streetData.Actions.Count; actionIndex++)
                    {
                        var action = streetData.Actions[actionIndex];

                        // Any action other than a fold on any street marks the hand as having
                        // voluntary action.
                        if (action.Type != ActionTypes.Fold)
                            SomebodyDidVip = true;

                        LastAction = action;

                        var playerData = GetPlayer(action.Nickname);
                        // Indexing throws when the acting nickname has already been removed from
                        // the live map, and that aborts processing of the whole hand.
                        var curActionData = curData[action.Nickname];

                        action.IsHero = HasHero && action.Nickname == Heroname;
                        action.IsHeroLeftInHand = heroLeftInHand;
                        action.IsHeroByConfigLeftInHand = heroByConfigLeftInHand;
                        if (action.IsHero && action.Type == ActionTypes.Fold)
                            heroLeftInHand = false;
                        if (heroByConfigLeftInHand && action.Nickname == HeroPlayerByConfig.Nickname && action.Type == ActionTypes.Fold)
                            heroByConfigLeftInHand = false;

                        // For complete hands, an all-in parsed without an action type is
                        // reclassified. It becomes a Bet when nobody has bet yet on a postflop
                        // street, and a Call when the live bet plus the amount does not exceed the
                        // highest live bet. Otherwise it becomes a Raise, and in one format the
                        // amount is turned into a raise-to total: live bet 2 plus all-in 5 gives
                        // 7.
                        if (!IsDynamic)
                        {
                            switch (action.ParsedData.Type)
                            {
                                case null when action.ParsedData.IsAllin.HasValue:
                                    if (action.ParsedData.IsAllin.Value)
                                    {
                                        if (isLocalPreflop)
                                            action.Type = ActionTypes.Bet;
                                        else if (curActionData.BetAmount + action.Amount <= curData.Values.Max(x => x.BetAmount))
                                            action.Type = ActionTypes.Call;
                                        else
                                        {
                                            action.Type = ActionTypes.Raise;
                                            if (HhFormatRoom == Rooms.IPoker)
                                                action.Amount = (action.Amount + curActionData.BetAmount).RoundDeviation();
                                        }
                                    }
                                    break;
                            }
                        }

                        // In these three formats raises are parsed as increments and turned into
                        // raise-to totals by adding the live bet: a bet of 1 raised by 3 becomes a
                        // raise to 4.
                        if (HhFormatRoom == Rooms.PartyPoker || HhFormatRoom == Rooms.Pacific || HhFormatRoom == Rooms.WinningPokerNetwork)
                        {
                            if (action.Type == ActionTypes.Raise)
                            {
                                action.Amount = (action.Amount + curActionData.BetAmount).RoundDeviation();
                            }
                        }

                        // In this format, a preflop raise by someone who posted an out-of-queue
                        // small blind is reduced by SBAmount, because that blind is dead money.
                        if (HhFormatRoom == Rooms.Winamax && curActionData.Player.PostedSmallBlindOutOfQueue && action.Type == ActionTypes.Raise && (int) streetData.Street == (int) Streets.Preflop)
                        {
                            action.Amount -= SBAmount;
                        }

                        // In cap games of this format, a capped action without a parsed type
                        // becomes a Bet when no bet has been made yet on the street, and a Check
                        // otherwise.
                        if (HhFormatRoom == Rooms.WinningPokerNetwork && IsCap)
                        {
                            switch (action.ParsedData.Type)
                            {
                                case null when action.ParsedData.IsCapped.HasValue:
                                    if (action.ParsedData.IsCapped.Value)
                                    {
                                        action.Type = isLocalPreflop ? ActionTypes.Bet : ActionTypes.Check;
                                    }
                                    break;
                            }
                        }

                        streetData.LastActionType = action.Type;

                        // Only preflop actions get the preceding stamp; it later yields each
                        // player's PreflopActionFacing.
                        if ((int) streetData.Street == (int) Streets.Preflop)
                        {
                            action.PreviousActionStamp = previousActionStamp;
                            previousActionStamp += action.Type.ToShortAbr();
                        }

                        action.InitialPotOnStreet = streetData.InitialPot;
                        action.ShortAbbr = action.Type.ToShortAbr();
                        action.IndexOnStreet = actionIndex;
                        // Stack figures use the live stack before this action, and each is
                        // expressed against the street's initial pot, the BB and M.
                        action.Stacksize = curData[action.Nickname].Stacksize;
                        action.StacksizeToInitialPot = (curData[action.Nickname].Stacksize/streetData.InitialPot).RoundDeviation();
                        action.StacksizeInBB = (curData[action.Nickname].Stacksize/BBAmount).RoundDeviation();
                        action.StacksizeInM = (curData[action.Nickname].Stacksize/M).RoundDeviation();
                        action.PotBeforeAction = streetPot;
                        action.IsReg = DicNickname_IsReg[action.Nickname];
                        action.IsFish = !action.IsReg;
                        // True when the actor is a fish or at least two regs, possibly including
                        // the actor, are still live.
                        action.IsFishOrAtLeast2RegsLeft = action.IsFish || curData.Keys.Count(x => DicNickname_IsReg[x]) >= 2;
                        action.DoesOnlyUserLeftAsOpponent = HeroPlayerByConfig != null && curData.Count == 2 && action.Nickname != HeroPlayerByConfig.Nickname && curData.Any(x => x.Value.Player.Nickname == HeroPlayerByConfig.Nickname);
                        // A reg action counts as against fish when no other voluntarily active
                        // player is a reg. Before anyone has acted voluntarily, it falls back to
                        // the actor being a reg with fewer than two regs live.
                        action.IsRegVsFishAction = !action.IsFish && !(notFoldedPlayers.Count > 0 ? notFoldedPlayers.Any(x => x != action.Nickname && DicNickname_IsReg[x]) : action.IsFishOrAtLeast2RegsLeft);
                        action.PlayersLeftInHand = (byte)curData.Keys.Count;
                        action.VillainsLeftInHand = curData.Where(x => x.Key != action.Nickname).Select(x => x.Key).ToList();

                        // The effective stack is the smaller of the actor's street-start stack and
                        // the largest street-start stack among the other live players, limited by
                        // CapAmount. With the actor on 50 and others on 30 and 80, the result is
                        // 50; in a cap game with BB 1, it is 20.
                        var maxStackSize = curData.Where(kv => kv.Key != action.Nickname).Max(kv => kv.Value.InitialStacksizeOnStreet);
                        action.EffStacksize = Math.Min(CapAmount, Math.Min(curData[action.Nickname].InitialStacksizeOnStreet, maxStackSize)); // this is correct as we are discarding all the players left before action

                        if (action.EffStacksize > curActionData.InitialStacksizeOnStreet)
                            action.EffStacksize = curActionData.InitialStacksizeOnStreet;

                        // Same calculation, restricted to opponents who have put money in
                        // voluntarily. When there are none, DefaultIfEmpty supplies 0, so the
                        // result is 0.
                        List<CurrentActionData> curDataVpiped = curData.Where(kv => kv.Key != action.Nickname && kv.Value.Player.DidVpip).Select(x => x.Value).ToList();
                        action.EffStacksizeAmongVpiped = Math.Min(CapAmount, Math.Min(curData[action.Nickname].InitialStacksizeOnStreet, curDataVpiped.Select(x => x.InitialStacksizeOnStreet).DefaultIfEmpty().Max()));
                        action.EffStacksizeAmongVpipedInBB = (action.EffStacksizeAmongVpiped / BBAmount).RoundDeviation();
                        action.EffStacksizeAmongVpipedInM = (action.EffStacksizeAmongVpiped / M).RoundDeviation();
                        // Preflop only, and only when someone else has put money in voluntarily.
                        // When position against those players is mixed, both flags stay false.
                        if ((int) currentStreet == (int) Streets.Preflop && curDataVpiped.Count > 0)
                        {
                            action.IsInPositionToPlayersVpiped = curDataVpiped.All(x => playerData.Position.IsInPosition(x.Player.Position, ActivePlayersCount));
                            action.IsOutOfPositionToPlayersVpiped = !action.IsInPositionToPlayersVpiped && curDataVpiped.All(x => !playerData.Position.IsInPosition(x.Player.Position, ActivePlayersCount));
                        }

                        // The amount is clamped to the effective stack before it is turned into
                        // ratios. An amount of 100 against an effective stack of 60 and a pot of
                        // 20 gives AmountEff 60 and AmountToPot 3.
                        action.AmountEff = action.Amount;
                        if (action.AmountEff > action.EffStacksize)
                            action.AmountEff = action.EffStacksize;
                        action.AmountToEffectiveStack = (action.AmountEff / action.EffStacksize).RoundDeviation();
                        action.AmountEffInBB = (action.AmountEff / BBAmount).RoundDeviation();
                        action.AmountEffInM = (action.AmountEff / M).RoundDeviation();
                        action.AmountToInitialPot = (action.AmountEff / streetData.InitialPot).RoundDeviation();
                        action.AmountToPot = (action.AmountEff / streetPot).RoundDeviation();
                        // When there is no previous non-fold action, or its amount is zero, the
                        // ratio becomes double.MaxValue. EffStacksizeToPrevAction falls back to 0
                        // when there is no previous action.
                        action.AmountToPrevAction = (previousNotFoldAction != null && !previousNotFoldAction.AmountEff.IsAlmostZero() ? action.AmountEff / previousNotFoldAction.AmountEff : double.MaxValue).RoundDeviation();
                        action.EffStacksizeInBB = (action.EffStacksize / BBAmount).RoundDeviation();
                        action.EffStacksizeInM = (action.EffStacksize / M).RoundDeviation();
                        action.EffStacksizeToInitPot = (action.EffStacksize / streetData.InitialPot).RoundDeviation();
                        action.EffStacksizeToPot = (action.EffStacksize / streetPot).RoundDeviation();
                        action.EffStacksizeToPrevAction = previousNotFoldAction != null ? (action.EffStacksize / previousNotFoldAction.AmountEff).RoundDeviation() : 0;
                        action.AmountToCall = GetAmountToCall(action.Nickname, curData);
                        action.BetAmountEff = curData[action.Nickname].BetAmount;

                        // No-limit and pot-limit sizing. Before a bet, the preflop raise range
                        // starts at two BB and the postflop bet range starts at one BB, and both
                        // end at the effective stack. Facing a bet, a raise is impossible when the
                        // stack left after the live bet cannot exceed the call; otherwise the
                        // range starts at the minimum raise from the trackers above.
                        if (!IsLimit)
                        {
                            if (action.Type == ActionTypes.Check || action.Type == ActionTypes.Bet)
                            {
                                if ((int)action.Street == (int)Streets.Preflop)
                                {
                                    action.PossibleRaiseAmountRange =
                                    new Range(
                                        Math.Min(action.EffStacksize, 2 * BBAmount),
                                        action.EffStacksize);
                                }
                                else
                                {
                                    action.PossibleBetAmountRange =
                                    new Range(
                                        BBAmount,
                                        action.EffStacksize);
                                }
                            }
                            else
                            {
                                if (action.EffStacksize - action.BetAmountEff <= action.AmountToCall)
                                {
                                    action.IsRaisePossible = false;
                                }
                                else
                                {
                                    action.PossibleRaiseAmountRange =
                                    new Range(
                                        Math.Min(action.EffStacksize, totalBetOnStreet + potToWinImmitation),
                                        action.EffStacksize);
                                }
                            }
                        }
                        else
                        {
                            // Limit sizing uses fixed steps. A bet is one BB on the flop and two
                            // BB later. A raise's range is its own amount. Otherwise a raise needs
                            // fewer than 4 bets on the street and a stack above the live bet plus
                            // one step, and the raise is to the live bet plus two steps. On the
                            // flop with BB 1 and a live bet of 1, that requires a stack above 2
                            // and gives a raise to 3.
                            if (action.Type == ActionTypes.Check || action.Type == ActionTypes.Bet)
                            {
                                if ((int)action.Street == (int)Streets.Preflop)
                                {
                                    action.PossibleRaiseAmountRange =
                                    new Range(
                                        Math.Min(action.EffStacksize, 2 * BBAmount),
                                        Math.Min(action.EffStacksize, 2 * BBAmount));
                                }
                                else
                                {
                                    var betAmount = Math.Min((action.Street == Streets.Flop ? BBAmount : 2 * BBAmount), action.EffStacksize);
                                    action.PossibleBetAmountRange = new Range(betAmount, betAmount);
                                }
                            }
                            else if (action.Type == ActionTypes.Raise)
                            {
                                action.IsRaisePossible = true;
                                action.PossibleRaiseAmountRange =
                                    new Range(
                                        Math.Min(action.EffStacksize, action.Amount),
                                        Math.Min(action.EffStacksize, action.Amount)
                                    );
                            }
                            else
                            {
                                action.IsRaisePossible = raiseActionsCount < 4 && action.EffStacksize > curActionData.BetAmount + ((int)currentStreet <= (int)Streets.Flop ? BBAmount : 2 * BBAmount);
                                if (action.IsRaisePossible)
                                {
                                    var potOnStreet = Math.Min(action.EffStacksize, curActionData.BetAmount + ((int)currentStreet <= (int)Streets.Flop ? 2 * BBAmount : 4 * BBAmount));
                                    action.PossibleRaiseAmountRange =
                                        new Range
                                            (potOnStreet, potOnStreet);
                                }
                            }
                        }

                        // Only bets and raises move the minimum-raise trackers and the raise
                        // count.
                        if (action.Type == ActionTypes.Bet || action.Type == ActionTypes.Raise)
                        {
                            totalBetOnStreet = Math.Max(totalBetOnStreet, (action.Type == ActionTypes.Call ? action.BetAmountEff + action.Amount : action.Amount) - potToWinImmitation);
                            raiseActionsCount++;
                        }

                        potToWinImmitation = Math.Max(potToWinImmitation, (action.Type == ActionTypes.Call ? curData[action.Nickname].BetAmount + action.Amount : action.Amount));

                        // The final raise flag comes from the range's upper bound and replaces
                        // whatever the branches above assigned.
                        action.IsRaisePossible = action.PossibleRaiseAmountRange.Right > 0;
                        action.IsRaiseNotAllinPossible = action.IsRaisePossible && action.PossibleRaiseAmountRange.Left < action.EffStacksize;
                        // The call is all-in when the live bet plus the amount to call reaches the
                        // effective stack.
                        action.IsCallAllinPossible = (action.BetAmountEff + action.AmountToCall).IsAlmostEqual(action.EffStacksize);
                        action.IsCallNotAllinPossible = !action.IsCallAllinPossible;
                        action.Position = playerData.Position;

                        if (action.Type == ActionTypes.Fold)
                            playerData.FoldedBeforeShowdown = true;

                        // Raise amounts are raise-to totals, so the live bet is subtracted before
                        // the money leaves the stack; for other actions the amount is taken as is.
                        // With a live bet of 1, a raise to 4 takes 3.
                        var amountToTakeFromStacksize = (action.Amount - (action.Type == ActionTypes.Raise ? curData[action.Nickname].BetAmount : 0)).RoundDeviation();
                        curData[action.Nickname].Stacksize -= amountToTakeFromStacksize;

                        // The action stores the player's investment from before this action, and
                        // the player total is updated afterwards.
                        action.InvestmentInHand = playerData.InvestmentInHand;
                        playerData.InvestmentInHand +=  amountToTakeFromStacksize;
           
                        action.NotFoldHappedBefore = somebodyOpenedPot;

                        // Until the street's first raise, each action records whether that raise
                        // was possible; the raise itself is flagged as first.
                        if (!raiseActionHappened)
                        {
                            if (action.Type == ActionTypes.Raise)
                            {
                                action.IsFirstRaiseActionOnStreet = true;
                                action.IsFirstRaiseActionOnStreetPossible = true;
                                raiseActionHappened = true;
                            }
                            else
                            {
                                action.IsFirstRaiseActionOnStreetPossible = action.IsRaisePossible;
                            }
                        }

                        action.PreviousNonFoldAction = previousNotFoldAction;
                        // This links the player's previous action, from any earlier street, to
                        // this one. Any action with a predecessor is not the player's first entry.
                        var previousPlayersAction = GetPreviousActionOfCurrentPlayer(actionsByPlayers, action.Nickname);
                        if (previousPlayersAction != null)
                        {
                            previousPlayersAction.NextPlayersAction = action;
                            action.IsNotFirstIn = true;
                        }

                        // Recomputed on each action until the player first acts other than folding
                        // preflop. Each value is the smaller of the player's starting stack and
                        // the biggest starting stack among unfolded other players; the second
                        // value considers only those who have already put money in voluntarily.
                        if (!playerData.DidVpip)
                        {
                            var maxStackSizePlayerNotDidVpip = 0d;
                            var maxVpipedStackSize = 0d;
                            foreach (var player in Players)
                            {
                                if (player == playerData || player.IsFolded)
                                    continue;
                                if (player.InitialStacksize > maxStackSizePlayerNotDidVpip)
                                    maxStackSizePlayerNotDidVpip = player.InitialStacksize;
                                if (player.DidVpip && player.InitialStacksize > maxVpipedStackSize)
                                    maxVpipedStackSize = player.InitialStacksize;
                            }
                            if(maxStackSizePlayerNotDidVpip > 0)
                                playerData.EffStackOnFirstAction = Math.Min(playerData.InitialStacksize, maxStackSizePlayerNotDidVpip);
                            if(!maxVpipedStackSize.IsAlmostZero())
                                playerData.EffStackAmongVpipedOnFirstAction = Math.Min(playerData.InitialStacksize, maxVpipedStackSize);
                        }

                        // A folding player leaves the live map and the position list, so later
                        // effective stacks, player counts and position checks ignore them.
                        if (action.Type == ActionTypes.Fold)
                        {
                            playerData.IsFolded = true;
                            FoldedPlayers.Add(playerData);
                            curData.Remove(playerData.Nickname);

                            if (notFoldedPlayers.Contains(action.Nickname))
                                notFoldedPlayers.Remove(action.Nickname);

                            orderedPositions.Remove(playerData.Position);
                        }
                        else
                        {
                            if (!notFoldedPlayers.Contains(action.Nickname))
                                notFoldedPlayers.Add(action.Nickname);

                            somebodyOpenedPot = true;
                            previousNotFoldAction = action;
                        }

                        playerData.LastActionStreet = currentStreet;

                        actionsByPlayers.AddOrAddToList(action.Nickname, action);

                        // we save stamps for all streets
                        playerData.ActionStamps.AddOrAddToStr(currentStreet, action.Type.ToShortAbr());

                        if ((int)action.Street == (int)Streets.Preflop && action.Type != ActionTypes.Fold)
                            playerData.DidVpip = true;

                        // Non-raises add their clamped amount to the pots and the live bet. A
                        // raise adds only the part above the live bet: pot 3, live bet 1 and a
                        // raise to 4 give pot 6 and live bet 4.
                        if (action.Type != ActionTypes.Raise)
                        {
                            potBeforeAction = (potBeforeAction + action.AmountEff).RoundDeviation();
                            streetPot = (streetPot + action.AmountEff).RoundDeviation();
                            curActionData.BetAmount = (curActionData.BetAmount + action.AmountEff).RoundDeviation();
                        }
                        else
                        {
                            potBeforeAction = (potBeforeAction + action.AmountEff - curActionData.BetAmount).RoundDeviation();
                            streetPot = streetPot + action.AmountEff - curActionData.BetAmount;
                            curActionData.BetAmount = action.AmountEff;
                            // Keeps the position of the first raise in the whole hand; later
                            // raises do not overwrite it.
                            PositionOfFirstRaiser = PositionOfFirstRaiser ?? action.Position;
                        }

                        // Only players still live get the all-in flags. Being within 1.5 BB of the
                        // effective stack counts as almost all-in, and being within 0.01 counts as
                        // all-in.
                        if (curData.ContainsKey(action.Nickname))
                        {
                            action.IsAlmostAllin = (action.EffStacksize - curData[action.Nickname].BetAmount) < (1.5*BBAmount);
                            if (action.IsAlmostAllin)
                            {
                                playerData.AlmostAllinStreet = currentStreet;
                                action.IsAllin = (action.EffStacksize - curData[action.Nickname].BetAmount) < 0.01;
                            }
                        }

                        if (action.IsAllin)
                        {
                            streetData.ContainsAllinAction = true;
                            playerData.AllinStreet = currentStreet;
                        }

                        // Counts each distinct nickname that acted on the street once.
                        if (!heroLeft && !playersOnStreet.Contains(action.Nickname))
                        {
                            playersOnStreet.Add(action.Nickname);
                            streetData.PlayersCount++;
                        }

                        // mark players as they saw Flop
                        if (action.Street == Streets.Flop)
                            playerData.SawFlop = true;

                        if (action.Type != ActionTypes.Fold)
                        {
                            // On any non-fold action, the street is marked capped by a check or a
                            // call, or by a postflop all-in once a bet has been made.
                            streetData.ActionCapped = streetData.ContainsAllinAction && !isLocalPreflop || action.Type == ActionTypes.Check || action.Type == ActionTypes.Call;
                        }

                        if (action.Type != ActionTypes.Fold && action.Type != ActionTypes.Check) 
                            isLocalPreflop = false;

                        // Preflop roles: the first raiser opened, the second 3-bet, and a call is
                        // tagged by whether it faced the open or the 3-bet. Calls after a cold
                        // 4-bet get no tag.
                        if ((int)currentStreet == (int)Streets.Preflop)
                        {
                            // if we found opening raise set preflop stats
                            if (action.Type == ActionTypes.Raise)
                            {
                                if (!preflopPotWasOpen)
                                {
                                    playerData.OpenRaisedPreflop = true;
                                    preflopPotWasOpen = true;
                                }
                                else if (!preflopPotWas3bet)
                                {
                                    playerData.Did3betPreflop = true;
                                    preflopPotWas3bet = true;
                                }
                                else if (preflopPotWasOpen && preflopPotWas3bet)
                                {
                                    preflopPotWasCold4bet = true;
                                }
                            }
                            else if (action.Type == ActionTypes.Call)
                            {
                                if (preflopPotWasOpen && !preflopPotWas3bet)
                                {
                                    playerData.CalledOpenRaisePreflop = true;
                                }
                                else if (preflopPotWasOpen & preflopPotWas3bet && !preflopPotWasCold4bet)
                                {
                                    playerData.Called3betPreflop = true;
                                }
                            }
                        }

                        // The actor is in position when it is in position to every other remaining
                        // position, and out of position when it is in position to none; otherwise
                        // both flags are false.
                        action.IsInPositionToPlayersLeft = orderedPositions.NotEqual(playerData.Position).All(x => playerData.Position.IsInPosition(x, ActivePlayersCount));
                        action.IsOutOfPositionToPlayersLeft = orderedPositions.NotEqual(playerData.Position).All(x => !playerData.Position.IsInPosition(x, ActivePlayersCount));

                        if (IsDynamic)
                        {
                            action.NextPlayerToAct = Players.EnumerateAllFromItem(x => x.Nickname == action.Nickname).FirstOrDefault(x => !x.IsFolded);
                        }
                    }

                    // After a street, each player who acted gets first and last action flags.
                    // Preflop, the first action's stamp becomes the player's PreflopActionFacing;
                    // on the flop, the first action's position flags are copied to the player.
                    foreach (var player in playersOnStreet)
                    {
                        streetData.Actions.Last(x => x.Nickname == player).IsLastPlayersActionOnStreet = true;

                        var playerAction = streetData.Actions.First(x => x.Nickname == player);
                        playerAction.IsFirstPlayersActionOnStreet = true;

                        if (streetData.Street == Streets.Preflop)
                        {
                            GetPlayer(player).PreflopActionFacing = playerAction.PreviousActionStamp.ActionStampToPreflopActionFacing();
                        }
                        else if (streetData.Street == Streets.Flop)
                        {
                            var pd = GetPlayer(player);
                            pd.IsInPositionFlop = playerAction.IsInPositionToPlayersLeft;
                            pd.IsOutOfPositionFlop = playerAction.IsOutOfPositionToPlayersLeft;
                        }
                    }

                    if (previousNotFoldAction != null)
                    {
                        previousNotFoldAction.IsLastNotFoldActionOnStreet = true;
                    }

                    // In cash games the carried pot is reduced by an approximate rake based on the
                    // street pot and the money added this street.
                    streetPot -= IsTourney ? 0 : RakeHelper.GetRakeApprox(streetPot, potBeforeAction);

                    potBeforeAction = 0;

                    // Live bets restart at zero on every street.
                    foreach (var cas in curData)
                        cas.Value.BetAmount = 0;

                    // When every preflop action is a fold, one extra player is counted, matching
                    // the empty-preflop case above.
                    if (streetData.Street == Streets.Preflop && streetData.Actions.All(x => x.Type == ActionTypes.Fold))
                        streetData.PlayersCount++;
                }

                // The uncalled bet is how far a live player's total bet, dead small blind
                // excluded, exceeds the largest total bet of anyone else. With totals of 10, 6 and
                // 2, the first player gets 4 back. In the formats listed, the parsed winnings
                // include this refund, so it is subtracted from PotWonAtSd.
                foreach (var player in curData.Values.Select(x=>x.Player))
                {
                    player.UncalledBet = Math.Max(0, GetTotalBetInHand(player) - Players.Where(x => x.Nickname != player.Nickname).Max(GetTotalBetInHand)).RoundDeviation(); // max bet in hand of all others players
                    player.ReturnedBet = player.UncalledBet;
                    if (!player.UncalledBet.IsAlmostZero() &&
                        (HhFormatRoom == Rooms.PartyPoker ||
                         HhFormatRoom == Rooms.IPoker && ParseResult.PotWonIncludesReturnedBet.Value ||
                         HhFormatRoom == Rooms.Winamax ||
                         HhFormatRoom == Rooms.Pacific && !SomebodyDidVip && player.Position == Positions.BB))
                    {
                        player.PotWonAtSd -= player.UncalledBet;
                    }
                }

                PlayersLeftCount = curData.Count;

                // When everyone folds to the big blind, the uncalled part is BB minus SB (0.5 for
                // blinds 0.5 and 1), or 0 if someone posted the BB out of queue. In one room, the
                // BB's winnings are rebuilt from its own blind plus the out-of-queue blinds.
                if (!SomebodyDidVip)
                {
                    // we count bb out of queue as call so uncalled bet is zero
                    PlayerOnBB.UncalledBet = SomebodyPostedBbOutOfQueue ? 0 : BBAmount - SBAmount;
                    PlayerOnBB.PreflopActionFacing = PreflopActionFacing.AllFoldedToBB;
                    PlayerOnBB.LastActionStreet = Streets.Preflop;

                    if (Room == Rooms.Pacific)
                    {
                        PlayerOnBB.PotWonAtSd = BBAmount + Players.NotEqual(PlayerOnBB).Count(x => x.PostedBigBlindOutOfQueue) * BBAmount + Players.NotEqual(PlayerOnBB).Count(x => x.PostedSmallBlindOutOfQueue) * SBAmount;
                    }
                }

                // calculate pot size: win, rake
                #region calculate win, rake
                foreach (var player in Players)
                {
                    // End stack is starting stack minus net investment plus winnings: 100 − (10 −
                    // 4) + 0 = 94.
                    player.StacksizeOnHandsEnd = (player.InitialStacksize - (player.InvestmentInHand - player.UncalledBet) + player.PotWonAtSd).Rounded(2);

                    // calculate stack sizes on next hand
                    if (IsTourney)
                    {
                        player.EstimatedInitialStackInNextHand = player.StacksizeOnHandsEnd;
                    }
                    else
                    {
                        var nearestStackStrategyStacksize = IsCap ? 20 * BBAmount : GetNearestStackStrategyStacksize(player.InitialStacksize);

                        if (player.StacksizeOnHandsEnd.IsAlmostZero())
                        {
                            player.EstimatedInitialStackInNextHand = nearestStackStrategyStacksize;
                        }
                        else if (player.InitialStacksize < nearestStackStrategyStacksize)
                        {
                            player.EstimatedInitialStackInNextHand = player.StacksizeOnHandsEnd;
                        }
                        else if (player.StacksizeOnHandsEnd >= nearestStackStrategyStacksize)
                        {
                            player.EstimatedInitialStackInNextHand = player.StacksizeOnHandsEnd;
                        }
                        else if (player.StacksizeOnHandsEnd < nearestStackStrategyStacksize && player.InitialStacksize >= nearestStackStrategyStacksize)
                        {
                            player.EstimatedInitialStackInNextHand = nearestStackStrategyStacksize;
                        }
                    }
                    player.EstimatedInitialStackInNextHandInBB = (player.EstimatedInitialStackInNextHand / BBAmount).RoundDeviation();
                    player.EstimatedInitialStackInNextHandInM = (player.EstimatedInitialStackInNextHand / M).RoundDeviation();
                    player.IsWinner = player.InitialStacksize < player.StacksizeOnHandsEnd;

                    // Non-regs in the blinds set the hand-level fish-on-blind flags.
                    player.IsReg = DicNickname_IsReg[player.Nickname];
                    if (!player.IsReg)
                    {
                        if (player.Position == Positions.BB)
                            IsFishOnBb = true;
                        else if (player.Position == Positions.SB)
                            IsFishOnSb = true;
                    }

                    // Hero-relative values are skipped when there is no hero and for the hero's
                    // own row.
                    if(!HasHero || player.IsHero) continue;

                    player.IsInPositionToHero = player.Position.IsInPosition(HeroPosition, ActivePlayersCount);
                    // Preflop position to the hero compares the Position bit values directly.
                    player.IsInPosistionToHeroPreflop = player.Position < HeroPosition;

                    // The effective stack against the hero is the smaller starting stack less the
                    // ante.
                    player.EffInitialStackVsHero = (Math.Min(HeroPlayer.InitialStacksize, player.InitialStacksize) - Ante).RoundDeviation();
                    player.EffInitialStackVsHeroInBB = (player.EffInitialStackVsHero / BBAmount).RoundDeviation();
                    player.EffInitialStackVsHeroInM = (player.EffInitialStackVsHero / M).RoundDeviation();
                }
                #endregion

                // In tournaments only players with chips left, or who rebought, count for the next
                // hand.
                EstimatedActivePlayersCountInNextHand = IsTourney ? Players.Count(x => x.StacksizeOnHandsEnd > 0 || x.TournamentInfo.DidRebuy) : Players.Count; // in tourney this value is not constant

                // estimated stack sizes on the end of hand (allins)
                // estimated oponents stack sizes
                #region estimated stack sizes on the end of hand (allins)
                var totalRiverInvestmentsInHand = 0d;
                var totalPotWon = 0d;
                var numberOfallinPlayers = 0;
                var effAllinStreet = Streets.Preflop;

                foreach (var player in Players) 
                {
                    // Next-hand positions are simply rotated when the player count does not
                    // change; otherwise the tournament block below assigns them.
                    if (EstimatedActivePlayersCountInNextHand == Players.Count)
                        player.EstimatedPositionInNextHand = player.Position.GetNextPosition(EstimatedActivePlayersCountInNextHand);

                    player.EffInitialStacksize = (Math.Min(player.InitialStacksize, Players.Where(x => x != player).Max(x => x.InitialStacksize)) - Ante).RoundDeviation();
                    player.EffInitialStacksizeInBB = (player.EffInitialStacksize / BBAmount).RoundDeviation();
                    player.EffInitialStacksizeInM = (player.EffInitialStacksize / M).RoundDeviation();

                    if (player.Position != Positions.BB)
                    {
                        // Players with a lower Position value sit nearer the BB, so they act after
                        // this player preflop. The BB has no such players and is skipped.
                        player.EffStackAmongNextPlayers = (Math.Min(player.InitialStacksize, Players.Where(x => x.Position < player.Position).Max(x => x.InitialStacksize)) - Ante).RoundDeviation();
                        player.EffStackAmongNextPlayersInBB = (player.EffStackAmongNextPlayers / BBAmount).RoundDeviation();
                        player.EffStackAmongNextPlayersInM = (player.EffStackAmongNextPlayers / M).RoundDeviation();
                    }

                    player.EstimatedEffInitialStackInNextHand = Math.Min(player.EstimatedInitialStackInNextHand, Players.NotEqual(player).Max(x => x.EstimatedInitialStackInNextHand)) - Ante;
                    player.EstimatedEffInitialStackInNextHandInBB = (player.EstimatedEffInitialStackInNextHand / BBAmount).RoundDeviation();
                    player.EstimatedEffInitialStackInNextHandInM = (player.EstimatedEffInitialStackInNextHand / M).RoundDeviation();

                    totalPotWon += player.PotWonAtSd;

                    // Net investment and winnings are summed so that rake can be derived when the
                    // parse gave none.
                    totalRiverInvestmentsInHand += player.InvestmentInHand - player.UncalledBet;
                    // Counts unfolded players who are not all-in and stops once the count reaches
                    // two. It also records the latest all-in street seen while counting; a single
                    // such player later receives that street as its all-in street.
                    if (!player.IsFolded && numberOfallinPlayers <= 1)
                    {
                        if (player.AllinStreet == null)
                            numberOfallinPlayers++;
                        else if(player.AllinStreet > effAllinStreet)
                            effAllinStreet= player.AllinStreet.Value;
                    }
                }
                #endregion

                // Parsed rake wins; otherwise rake is money put in less money won.
                var rake = ParseResult?.Rake ?? totalRiverInvestmentsInHand - totalPotWon;

                // When a tournament loses players this hand, the next button is the first player
                // after the dealer with chips. Positions for the survivors are laid out from it
                // with the same bit scheme used above.
                if (EstimatedActivePlayersCountInNextHand != Players.Count && IsTourney && !IsDynamic)
                {
                    var playersLeftThisHand = Players.Where(x => x.StacksizeOnHandsEnd > 0 || x.TournamentInfo.DidRebuy).ToList();
                    // if next hand we have more than heads up we just change sb and bb
                    if (EstimatedActivePlayersCountInNextHand >= 2)
                    {
                        var curButton = GetNextButton();
                        curButton.EstimatedPositionInNextHand = EstimatedActivePlayersCountInNextHand == 2 ? Positions.SB : Positions.BTN;
                        var index = playersLeftThisHand.IndexOf(curButton) + (EstimatedActivePlayersCountInNextHand == 2 ? 1 : 2);
                        if (index >= playersLeftThisHand.Count)
                            index -= playersLeftThisHand.Count;

                        for (var i = 0; i < playersLeftThisHand.Count; i++)
                        {
                            playersLeftThisHand[i].EstimatedPositionInNextHand = (Positions)(index - i >= 0
                                                                                                 ? 1 << (index - i)
                                                                                                 : 1 << (playersLeftThisHand.Count + index - i));
                        }
                    }

                    // if tournament is not shootout SNG or MTT we need to define who won on this hand and who left the tournament
                    if (!TournamentInfo.IsShootout)
                    {
                        // Players busted this hand without a place are ranked by starting stack,
                        // largest first. With 3 survivors, two busted players take places 4 and 5.
                        // A missing prize is the place's percentage times TableSize times the
                        // buy-in.
                        var playersWhoLeftTheTournamentThisHand = Players.Where(x => x.StacksizeOnHandsEnd.IsAlmostZero() && x.TournamentInfo.Place == 0).ToList();
                        if (playersWhoLeftTheTournamentThisHand.Count > 0)
                        {
                            if(playersWhoLeftTheTournamentThisHand.Count > 1)
                                playersWhoLeftTheTournamentThisHand.SortBy(x => -x.InitialStacksize); // most stacked player wins if several player left tournament at this hand
                            for (var i = 0; i < playersWhoLeftTheTournamentThisHand.Count; i++)
                            {
                                var curIndex = playersLeftThisHand.Count + i + 1;
                                var player = playersWhoLeftTheTournamentThisHand[i];
                                player.TournamentInfo.Place = curIndex;
                                if (player.TournamentInfo.Prize.IsAlmostZero())
                                    player.TournamentInfo.Prize = (TournamentStructureProvider.GetPrizePercentage(Room, TournamentInfo, curIndex)*TableSize*TournamentInfo.BuyIn).Rounded(2);
                                player.TournamentInfo.LeftTournament = true;
                            }
                        }

                        // A lone survivor takes first place; its bounty doubles when the
                        // tournament has bounties.
                        if (playersLeftThisHand.Count == 1)
                        {
                            var player = playersLeftThisHand[0];
                            player.TournamentInfo.Place = 1;
                            if (TournamentInfo.HasBounty)
                                player.TournamentInfo.Bounty *= 2;
                            if (player.TournamentInfo.Prize.IsAlmostZero())
                                player.TournamentInfo.Prize = (TournamentStructureProvider.GetPrizePercentage(Room, TournamentInfo, 1) * TableSize * TournamentInfo.BuyIn).RoundDeviation();
                            player.TournamentInfo.LeftTournament = true;
                        }
                    }
                }

                // Each action is linked to the next action by another player that is a repeat
                // action or a non-fold.
                var allActions = StreetDatas.SelectMany(x => x.Actions).ToList();
                foreach (var actionInHand in allActions)
                {
                    actionInHand.NextVpipedVillainsAction = GetNextVpipedActionInactionLine(actionInHand, allActions);
                }

                HasShowDown = PlayersLeftCount > 1;
                var emptyStacksizes = 0;
                double totalBetInInHand = 0;
                foreach (var player in Players)
                {
                    player.IsInPositionToHeroInNextHand = player.EstimatedPositionInNextHand.IsInPosition(HerosPositionInNextHand, EstimatedActivePlayersCountInNextHand);
                    player.IsInPosistionToHeroPreflopNextHand = player.EstimatedPositionInNextHand < HerosPositionInNextHand;
                    player.WentToSd = HasShowDown && !player.FoldedBeforeShowdown;

                    FinalPotSizeInBB += player.PotWonAtSd / BBAmount;
                    FinalPotSize += player.PotWonAtSd;
                    if (player.StacksizeOnHandsEnd < 0.001) 
                        emptyStacksizes++;

                    // Rake is charged in proportion to winnings: rake 1 with 30 won out of 60
                    // charges 0.5.
                    player.RakePaid = totalPotWon.IsAlmostZero() ? 0 : (player.PotWonAtSd/totalPotWon*rake).RoundDeviation();
                    Rake += player.RakePaid;

                    // for WPN we don't do any corrections. it seems that rake and stavki are correct in database
                    if (HhFormatRoom != Rooms.WinningPokerNetwork)
                    {
                        // Net result is winnings less investment after returned bets.
                        player.AmountWonInHand = (player.PotWonAtSd - (player.InvestmentInHand - player.ReturnedBet)).RoundDeviation();
                    }

                    totalBetInInHand += player.EffInvestmentInHand;

                    // A lone non-all-in player facing all-ins inherits the all-in street recorded
                    // above.
                    if (numberOfallinPlayers == 1 && player.AllinStreet == null && !player.IsFolded && PlayersLeftCount > 1)
                    {
                        player.AllinStreet = effAllinStreet;
                    }

                    // Dynamic hands skip building per-street action rows.
                    if (IsDynamic) continue;
                    player.PreflopActionRow = ActionRowsHelper.ToPreflopActionRow(player.GetActionStamp(Streets.Preflop));
                    player.FlopActionRow = ActionRowsHelper.ToPostflopActionRow(player.GetActionStamp(Streets.Flop));
                    player.TurnActionRow = ActionRowsHelper.ToPostflopActionRow(player.GetActionStamp(Streets.Turn));
                    player.RiverActionRow = ActionRowsHelper.ToPostflopActionRow(player.GetActionStamp(Streets.River));
                }
                FinalPotSizeInBB = FinalPotSizeInBB.RoundDeviation();
                FinalPotSize = FinalPotSize.RoundDeviation();
                EstimatedPlayersCountInNextHand = IsTourney ? Players.Count - emptyStacksizes : Players.Count;

                // Money flowing between the configured hero and each other player. Each side's
                // rake-adjusted investment is weighted by the other's share of the final pot. Both
                // investing 10 with rake 1 and the player winning the 19 pot: (10 − 0.5) × 19/19 −
                // (10 − 0.5) × 0/19 = 9.5.
                if (!IsDynamic && HeroPlayerByConfig != null && HeroPlayerByConfig.InvestmentInHand > 0)
                {
                    foreach (var player in Players)
                    {
                        if (player.IsHero || player.InvestmentInHand <= 0) continue;

                        player.AmountWonFromHero = ((HeroPlayerByConfig.EffInvestmentInHand - Rake * HeroPlayerByConfig.EffInvestmentInHand / totalBetInInHand) * player.PotWonAtSd / FinalPotSize -
                                                    (player.EffInvestmentInHand - Rake * player.EffInvestmentInHand / totalBetInInHand) * HeroPlayerByConfig.PotWonAtSd / FinalPotSize).Rounded(2);
                    }
                }

                // Allin Comparison and calculation of allin EV stats
                #region All In Comparison + All In EV
                if (!IsDynamic)
                {
                    // The comparison needs a showdown and an all-in before the river.
                    HasAllinComparison = HasShowDown && StreetDatas.Any(x => x.ContainsAllinAction && x.Street != Streets.River);
                    if (HasAllinComparison)
                    {
                        // Streets that never saw action get the final pot as their initial pot.
                        foreach (var streetData in StreetDatas.Where(x => x.Actions.Count == 0 && x.Street != Streets.Preflop))
                        {
                            streetData.InitialPot = FinalPotSize;
                            streetData.InitialPotInBB = FinalPotSizeInBB;
                        }

                        var participants = Players.Where(x => x.WentToSd).ToList();
                        if (participants.All(x => x.IsCardsKnown)) // current requirement is that we know all players cards, we skip hands with unknown cards
                        {
                            var postedBlindsOutOfQueue = Players.Sum(x => x.PostedSmallBlindOutOfQueue ? SBAmount : 0);

                            foreach (var player in participants) // calc max pot to win
                            {
                                // The most a participant can win is, from every player, the
                                // smaller of their net investment and the participant's, plus dead
                                // small blinds, less a proportional rake rounded to cents. A rake
                                // under 0.01 counts as zero. Net investments of 10, 10 and 4 give
                                // the short stack 12.
                                var maxPotToWin = (Players.Sum(x => Math.Min(x.InvestmentInHand - x.UncalledBet, player.InvestmentInHand - player.UncalledBet)) + postedBlindsOutOfQueue).RoundDeviation();

                                var targetRake = (Rake*maxPotToWin/FinalPotSize).RoundDeviation();

                                if (targetRake >= 0.01)
                                    targetRake = Math.Round(targetRake, 2);
                                else
                                    targetRake = 0;
                                maxPotToWin -= targetRake;

                                player.MaxPotToWin = maxPotToWin;
                            }

                            // Participants are sorted by that cap, and each higher cap opens a
                            // side pot for the difference that every earlier pot's contenders also
                            // join. An equal cap joins the existing pots up to its own level. Caps
                            // 12, 24 and 24 give pot 12 for all three and pot 12 for the two
                            // larger players.
                            participants.SortBy(x => x.MaxPotToWin);

                            var sidePots = new List<SidePotData>();
                            foreach (var player in participants)
                            {
                                var curPotToWin = (player.MaxPotToWin - sidePots.Sum(x => x.PotSize)).RoundDeviation();
                                if (curPotToWin > 0.01)
                                {
                                    sidePots.Add(new SidePotData() { PotSize = curPotToWin, Pretenders = new List<string>() });
                                    sidePots.ForEach(x => x.Pretenders.Add(player.Nickname));
                                }
                                else
                                {
                                    var sizeOfSidePotWon = 0d;
                                    foreach (var sidePot in sidePots)
                                    {
                                        sizeOfSidePotWon += sidePot.PotSize;
                                        if (player.MaxPotToWin > sizeOfSidePotWon || Math.Abs(sizeOfSidePotWon - player.MaxPotToWin) < 0.01)
                                        {
                                            sidePot.Pretenders.Add(player.Nickname);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                            }

                            foreach (var sidePot in sidePots)
                            {
                                // Each side pot uses the earliest all-in street among its
                                // contenders and keeps a board prefix of two characters per unit
                                // of that street's value. No all-in street gives a null board.
                                var allinStreet = sidePot.Pretenders.Select(x => GetPlayer(x).AllinStreet).Where(x => x.HasValue).MinOrDefault(x => (int) x.Value);
                                sidePot.Board = allinStreet == 0 ? null : Board.Substring(0, allinStreet*2);
                            }

                            var allinEvResult = AllinEvHelper.CalculateAllinEv(participants.Select(x => new AllinEvPlayerData { Nickname = x.Nickname, Cards = x.PocketCards }).ToList(), sidePots);
                            // EV difference and win chance are stored only for players all-in
                            // before the river, while EV itself is stored for every participant.
                            foreach (var player in participants.Where(x => x.AllinStreet.HasValue && x.AllinStreet.Value != Streets.River))
                            {
                                var playerResult = allinEvResult.First(x => x.Nickname == player.Nickname);
                                player.AllInEvInHand = playerResult.AllinEv;
                                player.AllInEvDiff = player.AllInEvInHand.Value - player.PotWonAtSd;
                                player.WinAllInChance = playerResult.WinChance;
                            }

                            participants.ForEach(x => x.AllInEvInHand = allinEvResult.First(y => y.Nickname == x.Nickname).AllinEv);
                        }
                    }
                }
                #endregion
            }
            catch (LoadingBaseStatsException)
            {
                throw;
            }
            catch (Exception ex)
            {
                var he = new HandProcessingException(this, ex);

                Logger.Main.LogExceptionUnique("in Process", he);
                throw he;
            }

            return this;
        }
// ==========================================================================
        #region Heler Methods

        private ActionInHand GetPreviousActionOfCurrentPlayer(Dictionary<string, List<ActionInHand>> playersActions, string nickname)
        {
            // Returns the player's most recent recorded action, or null when the player has none
            // yet.
            var actions = playersActions.GetValue(nickname);
            if (actions == null)
                return null;

            return actions.LastOrDefault();
        }

        private double GetAmountToCall(string nickname, Dictionary<string, CurrentActionData> curData)
        {
            // The amount to call is the highest live bet among the others minus the player's own
            // live bet, limited by the player's stack. Others at 6, own bet 2 and stack 3 give 3.
            return Math.Min(curData[nickname].Stacksize, curData.Values.Where(x => x.Player.Nickname != nickname).Max(x => x.BetAmount) - curData[nickname].BetAmount);
        }

        private ActionInHand GetNextVpipedActionInactionLine(ActionInHand action, List<ActionInHand> actions)
        {
            // Fold actions get no successor. Otherwise the search scans forward across streets and
            // skips the actor's own actions and other players' first-entry folds.
            if (action.Type == ActionTypes.Fold)
                return null;

            for (var i = actions.IndexOf(action) + 1; i < actions.Count; i++)
            {
                if (actions[i].Nickname != action.Nickname && (actions[i].IsNotFirstIn || actions[i].Type != ActionTypes.Fold))
                    return actions[i];
            }

            return null;
        }

        private Positions GetPositionRelativeToButton(PlayerInHand player)
        {
            // Heads-up, the button seat is the SB and the other seat is the BB.
            if (Players.Count == 2)
                return player.SeatNmb != ButtonSeatNmb ? Positions.BB : Positions.SB;

            if (player.SeatNmb == ButtonSeatNmb)
                return Positions.BTN;

            var playerIndex = Players.IndexOf(player);
            var buttonIndex = Players.IndexOf(x => x.SeatNmb == ButtonSeatNmb);
            var distance = buttonIndex - playerIndex;

            // These two cases cover the blinds wrapping past the end of the seat-ordered list.
            if (buttonIndex == Players.Count - 1)
            {
                if (playerIndex == 0)
                    return Positions.SB;
                if (playerIndex == 1)
                    return Positions.BB;
            }
            else if (buttonIndex == Players.Count - 2)
            {
                if (playerIndex == Players.Count - 1)
                    return Positions.SB;
                if (playerIndex == 0)
                    return Positions.BB;
            }

            if (distance == -1)
                return Positions.SB;
            if (distance == -2)
                return Positions.BB;

            // Addition binds tighter than the shift, so the bit is distance plus 2. With 6
            // players, the button at index 3 and the player at index 1, the distance is 2 and the
            // result is 1 << 4.
            return (Positions)(1 << GetDistanceAgainstClock(buttonIndex, playerIndex, Players.Count) + 2);
        }

        private PlayerInHand GetNextButton()
        {
            // Walks forward from the dealer, wrapping round, and returns the first player with
            // chips at the end of the hand; it throws when nobody has chips.
            var ind = Players.IndexOf(x => x.IsDealer);
            for (var distance = 1; distance < Players.Count; distance++)
            {
                var nextInd = ind + distance;
                if (nextInd >= Players.Count)
                    nextInd -= Players.Count;
                
                var p = Players[nextInd];
                if (p.StacksizeOnHandsEnd > 0)
                    return p;
            }

            throw new InvalidOperationException("Can't find next button");
        }

        public int GetDistanceAgainstClock(int val1, int val2, int count)
        {
            // Steps from val2 forward to val1 with wrap-around: (1, 4, 6) gives 1 + 6 − 4 = 3.
            return val1 >= val2 ? val1 - val2 : val1 + count - val2;
        }

        private Range GetAmountBounds(ActionInHand action)
        {
            // Folds and calls share the calling range. A raise must be at least double the
            // previous non-fold amount, or two BB with none, limited by the effective stack;
            // unlisted types throw.
            switch (action.Type)
            {
                case ActionTypes.Bet:
                    return new Range(BBAmount, action.EffStacksizeAmongVpiped);
                case ActionTypes.Check:
                    return new Range(0, action.EffStacksizeAmongVpiped);
                case ActionTypes.Fold:
                case ActionTypes.Call:
                    return new Range(Math.Min(action.AmountToCall, action.Stacksize), action.Stacksize);
                case ActionTypes.Raise:
                    double res = action.PreviousNonFoldAction == null ? 2 * BBAmount : 2 * action.PreviousNonFoldAction.AmountEff;
                    return new Range(
                        (Math.Min(res, action.EffStacksize)).RoundDeviation(),
                        action.EffStacksize);
            }

            throw new ArgumentException();
        }

        private double GetMinBet(double prevRaiseAmount)
        {
            // Limit adds two BB to the previous raise; other games double it.
            return (IsLimit ? (prevRaiseAmount + 2 * BBAmount) : prevRaiseAmount * 2);
        }

        public bool ContainsPlayer(string nickname)
        {
            return GetPlayer(nickname) != null;
        }

        public PlayerInHand GetPlayer(string nickname)
        {
            if (nickname == null)
                return null;

            // SingleOrDefault throws when two players share a nickname.
            return Players.SingleOrDefault(p => p.Nickname == nickname);
        }

        public PlayerInHand GetPlayer(Positions pos)
        {
            return Players.SingleOrDefault(x => x.Position == pos);
        }

        public PlayerInHand GetUser()
        {
            return Players.SingleOrDefault(p => p.Nickname == Heroname);
        }

        public StreetData GetStreetData(Streets street)
        {
            // Preflop maps to index 0 and later streets follow consecutively after the flop, so
            // StreetDatas must be in street order. An index past the list gives null.
            var ind = street == Streets.Preflop ? 0 : (int)street - (int)Streets.Flop + 1;
            return StreetDatas.Count > ind ? StreetDatas[ind] : null;
        }

        public List<Card> GetCardsOnStreet(Streets street)
        {
            // Preflop has no board cards, and streets past LastStreet give null; the turn and
            // river each contribute one card.
            if (LastStreet < street || street == Streets.Preflop)
            {
                return null;
            }
             
            var sData = GetStreetData(street);
			if (street == Streets.Flop)
			{
				// flop could be empty
			    return sData.BoardCards ?? new List<Card>();
			}

	        return new List<Card> {sData.BoardStreetCard};
        }

        public List<Card> GetCardsOnBoard(Streets street)
        {
            var cards = new List<Card>();
            // Collects each street's cards from the flop up to the requested street.
            for (int i = (int)Streets.Flop; i <= (int)street; i++)
            {
                cards.AddRange(GetCardsOnStreet((Streets)i));
            }
            return cards;
        }

        public PlayerInHand GetHero()
        {
            return Heroname == null ? null : Players.FirstOrDefault(x => x.Nickname == Heroname);
        }

        public ActionInHand GetPlayersFirstAction(string nickname)
        {
            return GetStreetData(Streets.Preflop).Actions.FirstOrDefault(x => x.Nickname == nickname);
        }

        public ActionInHand GetPlayersLastAction(string nickname)
        {
            return GetAllActions().LastOrDefault(x=>x.Nickname == nickname);
        }

        public IEnumerable<ActionInHand> GetPlayersActionsOnStreet(string nickname, Streets street)
        {
            // A missing street yields an empty sequence instead of null.
            return StreetDatas.FirstOrDefault(x => x.Street == street)?.Actions.Where(x => x.Nickname == nickname) ?? Enumerable.Empty<ActionInHand>();
        }

        public ActionInHand GetPlayersAction(string nickname, int actionIndex)
        {
            // ElementAt throws when the player has fewer actions than the index asks for.
            return GetAllActions().Where(x => x.Nickname == nickname).ElementAt(actionIndex);
        }

        public ActionInHand GetPlayersLastActionOnStreet(string nickname, Streets street)
        {
            var data = StreetDatas.FirstOrDefault(x => x.Street == street);

            if (data == null)
                return null;

            return data.Actions.LastOrDefault(x => x.Nickname == nickname);
        }

        public ActionInHand FirstAction => GetAllActions().FirstOrDefault();

        public IEnumerable<ActionInHand> GetAllActions()
        {
            return StreetDatas.SelectMany(x => x.Actions);
        }

        public List<string> GetPlayersOnStreet(Streets street)
        {
            var data = GetStreetData(street);
            return data?.GetPlayersOnStreet().ToList();
        }

        /// <summary>
        /// The stake is the buy-in in tournaments and the big blind in cash games.
        /// </summary>
        public double GetLimit() => IsTourney ? TournamentInfo.BuyIn : BBAmount;

        public StreetData GetOrCreateStreetData(Streets street)
        {
            var streetData = StreetDatas.FirstOrDefault(x => x.Street == street);
            // New street data is appended at the end, so streets must be created in order for
            // GetStreetData's indexing to hold.
            if (streetData == null)
                StreetDatas.Add(streetData = new StreetData { Street = street });

            return streetData;
        }

        /// <summary>
        /// Falls back to the full player count when no action has been recorded.
        /// </summary>
        public byte GetPlayersLeftBeforeLastAction() => (byte)(LastAction?.PlayersLeftInHand ?? Players.Count);

        /// <summary>
        /// Dead money before the blinds: an ante per player plus each out-of-queue small blind. Six
        /// players with ante 0.1 and one such blind of 0.5 give 1.1.
        /// </summary>
        public double GetInitialPot() => Players.Sum(x => Ante + (x.PostedSmallBlindOutOfQueue ? SBAmount : 0));

        public bool IsLastActionHerosFold()
        {
            return LastAction != null && LastAction.Nickname == HeroPlayerByConfig?.Nickname && LastAction.Type == ActionTypes.Fold;
        }

        public Hand CloneByParsingHh()
        {
            // Re-parses the stored text through the catching factory with the default reg helper
            // as a non-dynamic hand, so it returns null on failure.
            return FromHandHistory(HH, HH.GetStrokes(), null, HhFormatRoom);
        }

        public void RemoveActionUntil(ActionInHand lastAction)
        {
            var lastActionFound = false;
            foreach (var streetData in StreetDatas)
            {
                // Iterates over a copy so actions can be removed from the live list. Everything
                // after lastAction is removed, on its own street and on all later ones.
                foreach (var action in streetData.Actions.ToList())
                {
                    if (action == lastAction)
                    {
                        lastActionFound = true;
                        continue;
                    }

                    if (lastActionFound)
                        streetData.Actions.Remove(action);
                }
            }

            // LastAction is set even when lastAction was not found and nothing was removed.
            LastAction = lastAction;
            LastStreetWithAction = lastAction.Street;
        }

        public void RemoveAllStreetDatasUntil(Streets lastStreet)
        {
            // Drops streets after lastStreet. LastAction becomes the final action of the latest
            // kept street that has actions, and stays unchanged if none has.
            foreach (var streetData in StreetDatas.ToList())
            {
                if (streetData.Street > lastStreet)
                    StreetDatas.Remove(streetData);
                else if (streetData.Actions.Count > 0)
                    LastAction = streetData.Actions.Last();
            }

            LastStreet = lastStreet;
            LastStreetWithAction = LastAction.Street;
        }

        public void RemoveAllStreetDatas()
        {
            StreetDatas.Clear();
            LastStreet = Streets.Preflop;
            LastStreetWithAction = Streets.Preflop;
            IsInInitialState = true;
        }

        public double GetTotalBetInHand(PlayerInHand player)
        {
            // The out-of-queue small blind is dead money and is left out of the comparable bet.
            return player.InvestmentInHand - (player.PostedSmallBlindOutOfQueue ? SBAmount : 0);
        }

        public void LogInitialState(Gurock.SmartInspect.Session ses)
        {
            // Logs only the properties marked Initial.
            ses.LogObjectByAttrtibutes("hand[Initial]", this, new Type[] { typeof(InitialAttribute) });
        }

        public bool Hits(GameType GameType)
        {
            return GameType.Hits(this);
        }

        public void RemoveSitoutedPlayers()
        {
            // Removes sitting-out players and remembers the hero's entry when the hero is among
            // them.
            Players.RemoveAll(x =>
            {
                if (!x.IsSittingOut)
                    return false;

                if (x.IsHero)
                    HeroPlayerSitOuted = x;

                return true;
            });
        }

        public double GetNearestStackStrategyStacksize(double stacksize)
        {
            // With BB 1, stacks of 80 or more map to 100, stacks from 45 up to 80 map to 50, and
            // smaller stacks map to 40.
            if (stacksize >= BBAmount * 80)
                return 100 * BBAmount;

            if (stacksize >= BBAmount * 45)
                return 50 * BBAmount;

            return 40 * BBAmount;
        }

        public static int EstimateTableSize(HandParseResult parseResult)
        {
            // Only one room is sized from seat numbers; the rest default to 10. A highest seat of
            // 5 gives 6, 8 gives 9 and 2 gives heads-up.
            if (parseResult.Room != Rooms.WinningPokerNetwork)
                return 10;

            var maxSeat = parseResult.PlayersParseData.Max(x => x.SeatNmb);
            if (maxSeat == 2) //hu is not standart table size for all rooms, just for our statistics needs
                return 2;
            if (maxSeat <= 6)
                return 6;

            return maxSeat <= 9 ? 9 : 10;
        }
        #endregion

        #region properties
        [LogIgnore]
        public HandParseResult ParseResult { get; set; }

        [Initial]
        public Rooms Room { get; set; }

        /// <summary>
        /// Counted in Process; in-position checks use it as the table size.
        /// </summary>
        [Dynamic]
        public int ActivePlayersCount { get; set; }

        public int EstimatedActivePlayersCountInNextHand { get; set; }

        [Initial]
        public Currencies Currency { get; set; }

        [Initial]
        public double Ante { get; set; }

        [Initial]
        public double BBAmount { get; set; }

        [Initial]
        public double BigBetAmount => 2 * BBAmount;

        [Dynamic]
        public string Board { get; set; }

        [Initial]
        public int ButtonSeatNmb { get; set; }

        /// <summary>
        /// Set in Process to 20 BB for cap games, otherwise double.MaxValue.
        /// </summary>
        [Initial]
        public double CapAmount { get; set; }

        /// <summary>
        /// Sum of every player's starting stack.
        /// </summary>
        [Initial]
        public double Chipsum { get; set; }

        [Initial]
        public DateTime DatePlayed { get; set; }

        [Final]
        public double FinalPotSizeInBB { get; set; }

        [Final]
        public double FinalPotSize { get; set; }

        [LogIgnore]
        public List<StreetData> StreetDatas { get; set; }

        [Initial]
        public long GameNumber { get; set; }

        [Initial]
        public GameType GameType => GameTypeOption.GameType;

        [Initial]
        public GameTypeOption GameTypeOption { get; set; }

        [LogIgnore]
        public StringBuilder HH { get; set; }

        [LogIgnore]
        public string HHString => HH?.ToString();

        [Initial]
        public bool HasHero { get; set; }

        [Initial]
        public bool HasKnownCards { get; set; }

        [Dynamic]
        public bool HasShowDown { get; set; }

        [Initial]
        public PlayerInHand HeroPlayer { get; set; }

        [Initial]
        public Positions HeroPosition { get; set; }

        [Initial]
        public string Heroname { get; set; }

        [Final]
        public Positions HerosPositionInNextHand { get; set; }

        [Initial]
        public int IdInDatabase { get; set; }

        [Initial]
        public bool IsCap { get; set; }

        [Initial]
        public bool IsDynamic { get; set; }

        [Initial]
        public bool IsPartial { get; set; }

        [Initial]
        public bool IsLimit { get; set; }

        [Initial]
        public bool IsPotLimit { get; set; }

        [Initial]
        public bool IsOmaha { get; set; }

        [Initial]
        public bool IsTourney { get; set; }

        [Initial]
        public bool IsZoom { get; set; }


        [Dynamic]
        public ActionInHand LastAction { get; set; }

        [Dynamic]
        public Streets LastStreet { get; set; }

        [Dynamic]
        public Streets LastStreetWithAction { get; set; }


        /// <summary>
        /// Antes plus blinds before any voluntary action; used as the divisor for every InM value.
        /// </summary>
        [Initial]
        public double M { get; set; }

        [Initial]
        [Converter(typeof(ListLogConverter))]
        public List<PlayerInHand> Players { get; set; }

        [Initial]
        public double SBAmount { get; set; }

        [Initial]
        public nint TableHwnd { get; set; }

        [Initial]
        public string TableName { get; set; }

        [Initial]
        public int TableSize { get; set; }

        [Initial]
        public string TableTitle { get; set; }

        /// <summary>
        /// Сheck whether there are any VIP actions in hand
        /// </summary>
        [Dynamic]
        public bool SomebodyDidVip { get; set; }

        /// <summary>
        /// Is hand in initial state (no actions)
        /// </summary>
        [Dynamic]
        public bool IsInInitialState { get; set; }

        public bool IsStartupDynamicHand { get; set; }

        [Final]
        public int EstimatedPlayersCountInNextHand { get; set; }

        [Initial]
        public bool SomebodyPostedBbOutOfQueue { get; set; }

        [Initial]
        public PlayerInHand PlayerOnBB { get; set; }

        [Initial]
        public bool IsFishOnBb { get; set; }

        [Initial]
        public bool IsFishOnSb { get; set; }

        [Initial]
        public PlayerInHand HeroPlayerByConfig { get; set; }

        /// <summary>
        /// Live players after the last action; more than one means a showdown.
        /// </summary>
        [Dynamic]
        public int PlayersLeftCount { get; set; }

        [Initial]
        public PlayerInHand HeroPlayerSitOuted { get; set; }

        [Initial]
        public SideSoftware SideSoftware { get; set; }

        [Initial]
        public PlayerInHand FirstPlayerToAct { get; set; }

        [Final]
        public bool HasAllinComparison { get; set; }

        [Final]
        public double Rake { get; set; }

        [Final]
        public bool ContainsRunItTwice { get; set; }

        [Final]
        public HandTournamentInfo TournamentInfo { get; set; }

        [Initial]
        public int? TableNumber { get; set; }

        /// <summary>
        /// Position of the first raise in the hand, null when nobody raised.
        /// </summary>
        [Dynamic]
        public Positions? PositionOfFirstRaiser { get; set; }

        public bool IsSpinNGo => Room == Rooms.PokerStars && TableSize == 3 && IsTourney;

        public DynamicMessagesSequence DynamicMessage { get; set; }

        /// <summary>
        /// Set at the start of Process, which refuses to run a second time.
        /// </summary>
        public bool IsProcessed { get; set; }

        [Initial]
        public bool IsAnonimousTable { get; set; }

        [Initial]
        public HhConverters? Converter { get; set; }

        [Initial]
        public Rooms HhFormatRoom { get; set; }

        #endregion
    }
}
