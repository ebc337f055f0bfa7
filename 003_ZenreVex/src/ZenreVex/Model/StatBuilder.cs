using Common;
using ZenreVex.Common;
using ZenreVex.Model.Builders;
using ZenreVex.Packages;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Model
{
     public partial class StatBuilder
    {
        Filter filter;
        Streets currentStreet = Streets.Preflop;
        ActionRow currentActionRow = null;
        ActionInFilter currentAction = null;
        ActionParameters currentParameter = 0;
        bool autoNaming = false;
        bool isEachRowAction = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatBuilder Create(string name = null)
        {
            return new StatBuilder().Name(name);
        }

        /// <summary>
        /// Creates a clone from existing filter with autonaming enabled
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatBuilder Clone(Filter filter)
        {
            return Clone(filter, filter.Name, true);
        }

        /// <summary>
        /// Creates a clone from existing filter with new filter name
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatBuilder Clone(Filter filter, string name, bool autoNaming = false)
        {
            var clon = Workflow.Get<Factory<Filter>>().CloneObject(name ?? filter.Name, filter);
            var res = new StatBuilder { filter = clon };
            res.currentStreet = clon.GetLastActionsStreet() ?? Streets.Preflop;
            res.currentActionRow = clon.GetAllActionRows.LastOrDefault();
            res.currentAction = clon.GetAllActions().LastOrDefault();
            res.autoNaming = autoNaming;
            return res;
        }

        /// <summary>
        /// Following actions are added to each row on the current street
        /// </summary>
        public StatBuilder EachRow
        {
            get
            {
                isEachRowAction = true;
                return this;
            }
        }

        #region Street & hands

        /// <summary>
        /// Adds "Bluff" suffix and sets hand on flop to air, middle or low pairs
        /// </summary>
        public StatBuilder FlopRaiseBluff => Bluff.FlopHand(HandValues.Air | HandValues.MiddlePair | HandValues.LowPair | HandValues.PocketMiddlePair | HandValues.PocketLowPair);

        /// <summary>
        /// Sets hand on flop
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder FlopHand(HandValues value)
        {
            return HandStrength(hs => hs.FlopHand(value));
        }

        /// <summary>
        /// Sets hand on river
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder RiverHand(HandValues value)
        {
            return HandStrength(hs => hs.RiverHand(value));
        }

        /// <summary>
        /// Adds "Bluff" suffix and sets hand on flop to air
        /// </summary>
        public StatBuilder BluffFlop => Bluff.FlopHand(HandValues.Air);

        /// <summary>
        /// Adds "Bluff" suffix and sets hand on turn to air or low pairs
        /// </summary>
        public StatBuilder BluffTurn => Bluff.TurnHand(HandValues.Air | HandValues.LowPair | HandValues.PocketLowPair);

        /// <summary>
        /// Adds "Bluff" suffix and sets hand on river to air or low pairs
        /// </summary>
        public StatBuilder BluffRiver => Bluff.RiverHand(HandValues.Air | HandValues.LowPair | HandValues.PocketLowPair);

        /// <summary>
        /// Sets hand on turn
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder TurnHand(HandValues value)
        {
            return HandStrength(hs => hs.TurnHand(value));
        }

        /// <summary>
        /// Sets hand strength using card statistics builder
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder HandStrength(Func<HandStrengthCardBuilder, HandStrengthCardBuilder> action)
        {
            filter.HandStregth.Card = action.Invoke(new HandStrengthCardBuilder()).Build();
            return this;
        }

        /// <summary>
        /// Sets hand strength card
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder HandStrength(HandStrengthCard card)
        {
            filter.HandStregth.Card = card;
            return AutoName(PackageNameHelper.AddStreet(filter.Name));
        }

        /// <summary>
        /// Sets currentStreet as Flop
        /// </summary>
        public StatBuilder Flop => Street(Streets.Flop);

        /// <summary>
        /// Sets currentStreet as Turn
        /// </summary>
        public StatBuilder Turn => Street(Streets.Turn);

        /// <summary>
        /// Sets currentStreet as River
        /// </summary>
        public StatBuilder River => Street(Streets.River);

        /// <summary>
        /// Sets currentStreet to street
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder Street(Streets street)
        {
            ActionRow row;
            currentStreet = street;
            if (autoNaming) AutoName(PackageNameHelper.AddStreet(filter.Name));
            filter.GetOrCreateStreetOptions(street).ActionRows.Add(row = new ActionRow());
            currentActionRow = row;
            isEachRowAction = false;
            return this;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Adds new ActionRow to current street
        /// Throws if autoNaming is enabled
        /// </summary>
        public StatBuilder Or
        {
            get
            {
                currentActionRow = filter.GetOrCreateStreetOptions(currentStreet).CreateActionRow();
                return ThrowIfAutoNaming("Calling Or");
            }
        }

        /// <summary>
        /// Creates Raise action on current street
        /// AutoNames to PlayerRaises if autoNaming is enabled
        /// </summary>
        public StatBuilder PlayerRaises
        {
            get
            {
                AddAction(ActionTypes.Raise).IsPlayersAction = true;
                return AutoNameAction(ActionTypes.Raise);
            }
        }

        /// <summary>
        /// Creates Call action on current street
        /// AutoNames to PlayerCalls if autoNaming is enabled
        /// </summary>
        public StatBuilder PlayerCalls
        {
            get
            {
                AddAction(ActionTypes.Call).IsPlayersAction = true;
                return AutoNameAction(ActionTypes.Call);
            }
        }

        /// <summary>
        /// Creates Fold action on current street
        /// AutoNames to PlayerFolds if autoNaming is enabled
        /// </summary>
        public StatBuilder PlayerFolds
        {
            get
            {
                AddAction(ActionTypes.Fold).IsPlayersAction = true;
                return AutoNameAction(ActionTypes.Fold);
            }
        }

        /// <summary>
        /// Creates Bet action on current street
        /// AutoNames to PlayerBets if autoNaming is enabled
        /// </summary>
        public StatBuilder PlayerBets
        {
            get
            {
                AddAction(ActionTypes.Bet).IsPlayersAction = true;
                return AutoNameAction(ActionTypes.Bet);
            }
        }

        /// <summary>
        /// Creates Check action on current street
        /// AutoNames to PlayerChecks if autoNaming is enabled
        /// </summary>
        public StatBuilder PlayerChecks
        {
            get
            {
                AddAction(ActionTypes.Check).IsPlayersAction = true;
                return AutoNameAction(ActionTypes.Check);
            }
        }

        /// <summary>
        /// Creates Raise action on current street
        /// </summary>
        public StatBuilder VillainRaises
        {
            get
            {
                AddAction(ActionTypes.Raise).IsVillainsAction = true;
                return this;
            }
        }

        /// <summary>
        /// Creates Call action on current street
        /// </summary>
        public StatBuilder VillainCalls
        {
            get
            {
                AddAction(ActionTypes.Call).IsVillainsAction = true;
                return this;
            }
        }

        /// <summary>
        /// Creates Fold action on current street
        /// </summary>
        public StatBuilder VillainFolds
        {
            get
            {
                AddAction(ActionTypes.Fold).IsVillainsAction = true;
                return this;
            }
        }

        /// <summary>
        /// Creates Bet action on current street
        /// </summary>
        public StatBuilder VillainBets
        {
            get
            {
                AddAction(ActionTypes.Bet).IsVillainsAction = true;
                return this;
            }
        }

        /// <summary>
        /// Creates Check action on current street
        /// </summary>
        public StatBuilder VillainChecks
        {
            get
            {
                AddAction(ActionTypes.Check).IsVillainsAction = true;
                return this;
            }
        }

        /// <summary>
        /// Creates Call action and sets current player position to not BB
        /// </summary>
        public StatBuilder VillainLimps => VillainCalls.IsFish.BetSize(0.9, 1).FirstPlayersAction.FromNotBB;
        #endregion

        /// <summary>
        /// Sets PlayersCountRange to 2,2
        /// </summary>
        public StatBuilder HU => PlayersCount(2);

        /// <summary>
        /// Sets PlayersCountRange to 3,10
        /// </summary>
        public StatBuilder MultiPot => PlayersCount(3, 10);

        /// <summary>
        /// Sets PlayersCountRange to count,count
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder PlayersCount(int count)
        {
            return PlayersCount(count, count);
        }

        /// <summary>
        /// Sets PlayersCountRange to min,max
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder PlayersCount(int min, int max)
        {
            filter.GetStreetOptions(currentStreet).GetOrCreateStreetDetails().InitialPlayersCountRange = new Range(min, max);
            return this;
        }

        #region From position

        /// <summary>
        /// Sets position for last (added) action in current street
        /// AutoNames player's or villain's positions if autoNaming is enabled
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder From(Positions pos)
        {
            if (currentAction == null) throw new InvalidOperationException("Can't set position to undefined action");
            if (filter.Name != null)
                if (currentAction.IsPlayersAction) AutoName(PackageNameHelper.SetPositions(pos, filter.Name));
                else AutoName(PackageNameHelper.SetVsPositions(pos, filter.Name));
            currentAction.Positions = pos;
            return this;
        }

        /// <summary>
        /// Sets position for last (added) action in current street to UTG,UTG+1,...,CO,BTN
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromUtgBtn => From(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN);

        /// <summary>
        /// Sets position for last (added) action in current street to MP2
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromMP2 => From(Positions.MP2);

        /// <summary>
        /// Sets position for last (added) action in current street to MP1
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromMP1 => From(Positions.MP1);

        /// <summary>
        /// Sets position for last (added) action in current street to BTN
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromBTN => From(Positions.BTN);

        /// <summary>
        /// Sets position for last (added) action in current street to CO,BTN
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromBtnCo => From(Positions.CO | Positions.BTN);

        /// <summary>
        /// Sets position for last (added) action in current street to SB
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromSB => From(Positions.SB);

        /// <summary>
        /// Sets position for last (added) action in current street to BB
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromBB => From(Positions.BB);

        /// <summary>
        /// Sets position for last (added) action in current street to CO
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromCO => From(Positions.CO);

        /// <summary>
        /// Sets position for last (added) action in current street to SB,BB
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromBlinds => From(Positions.SB | Positions.BB);

        /// <summary>
        /// Sets position for last (added) action in current street to UTG,UTG+1,...,CO
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromUtgCo => From(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO);

        /// <summary>
        /// Sets position for last (added) action in current street to UTG,UTG+1,...,MP2
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromEP => From(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2);

        /// <summary>
        /// Sets position for last (added) action in current street to not BB
        /// AutoName on if autoNaming is enabled
        /// </summary>
        public StatBuilder FromNotBB => From(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB);
        #endregion

        #region With additional parameters

        /// <summary>
        /// Sets IsFirstNonFoldActionOnStreet for last (added) action in current row
        /// </summary>
        public StatBuilder FirstNonFoldAction => With(ActionParameters.IsFirstNonFoldActionOnStreet);

        /// <summary>
        /// Sets IsLastNonFoldActionOnStreet for last (added) action in current row
        /// </summary>
        public StatBuilder LastNonFoldAction => With(ActionParameters.IsLastNonFoldActionOnStreet);

        /// <summary>
        /// Sets IsFirstPlayersActionOnStreet for last (added) action in current row
        /// </summary>
        public StatBuilder FirstPlayersAction => With(ActionParameters.IsFirstPlayersActionOnStreet);

        /// <summary>
        /// Sets IsLastPlayersActionOnStreet for last (added) action in current row
        /// </summary>
        public StatBuilder LastPlayersAction => With(ActionParameters.IsLastPlayersActionOnStreet);

        #region Stacksizes
        /// <summary>
        /// Sets stack size for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder Stack(double left, double right) =>
            With(ActionParameters.StacksizeInBBLeft, left)
            .With(ActionParameters.StacksizeInBBRight, right);

        /// <summary>
        /// Sets minimum stack size for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder StackMin(double left) => With(ActionParameters.StacksizeInBBLeft, left);

        /// <summary>
        /// Sets effective stack size for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder EffStacksize(double left, double right) =>
            With(ActionParameters.EffStacksizeInBBLeft, left)
            .With(ActionParameters.EffStacksizeInBBRight, right);

        /// <summary>
        /// Sets minimum effective stack size for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder EffStacksizeMin(double left) => With(ActionParameters.EffStacksizeInBBLeft, left);

        /// <summary>
        /// Sets minimum effective stack size among vpiped players for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder EffStackAmongVpipMin(double value) => With(ActionParameters.EffStacksizeAmongVpipedInBBLeft, value);

        /// <summary>
        /// Sets maximum effective stack size for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder EffStackUpTo(double value) => With(ActionParameters.EffStacksizeInBBRight, value);

        /// <summary>
        /// Sets minimum effective stack size for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder EffStackGreater(double value) => With(ActionParameters.EffStacksizeInBBLeft, value);

        #endregion

        /// <summary>
        /// Sets IsHeroByNickname for last (added) action in current row
        /// </summary>
        public StatBuilder IsHero => With(ActionParameters.IsHeroByNickname);

        /// <summary>
        /// Sets IsFish for last (added) action in current row
        /// </summary>
        public StatBuilder IsFish => With(ActionParameters.IsFish).Remove(ActionParameters.IsReg);

        /// <summary>
        /// Sets IsReg for last (added) action in current row
        /// </summary>
        public StatBuilder IsReg => With(ActionParameters.IsReg).Remove(ActionParameters.IsFish);

        /// <summary>
        /// Sets IsFirstRaiseOnStreet for last (added) action in current row
        /// </summary>
        public StatBuilder FirstRaiseOnStreet => With(ActionParameters.IsFirstRaiseOnStreet);

        #region Sizings
        /// <summary>
        /// Sets bet size for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder BetSize(double left, double right) =>
            With(ActionParameters.AmountInBBLeft, left)
            .With(ActionParameters.AmountInBBRight, right);

        /// <summary>
        /// Sets bet size to pot for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder BetToPot(double left, double right) =>
            With(ActionParameters.AmountToPotLeft, left)
            .With(ActionParameters.AmountToPotRight, right);

        /// <summary>
        /// Sets minimum bet size to pot for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder BetToPotMin(double left) => With(ActionParameters.AmountToPotLeft, left);

        /// <summary>
        /// Sets bet size to eff stack for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder BetToEffStack(double left, double right) =>
            With(ActionParameters.BetSizeToEffStackLeft, left)
            .With(ActionParameters.BetSizeToEffStackRight, right);
        /// <summary>
        /// Sets minimum bet size to eff stack for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder BetToEffStackMin(double left) => With(ActionParameters.BetSizeToEffStackLeft, left);
        /// <summary>
        /// Sets maximum bet size to eff stack for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder BetToEffStackMax(double right) => With(ActionParameters.BetSizeToEffStackRight, right);

        /// <summary>
        /// Sets bet size relative to previous action's amount for last (added) action in current row
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder BetToPrevSize(double left, double right) =>
            With(ActionParameters.AmountToPrevActionLeft, left)
            .With(ActionParameters.AmountToPrevActionRight, right);
        #endregion

        /// <summary>
        /// Sets ExcludeAllin for last (added) action in current row
        /// </summary>
        public StatBuilder IsNotAllin => With(ActionParameters.ExcludeAllin);

        /// <summary>
        /// Sets IsInPositionToEveryone for last (added) action in current row
        /// AutoName to add option only. Name supports only a single IP or OOP.
        /// </summary>
        public StatBuilder IP => With(ActionParameters.IsInPositionToEveryone).AutoName(PackageNameHelper.AddParameter(filter.Name, "IP"));

        /// <summary>
        /// Sets IsOutOfPositionToEveryone for last (added) action in current row
        /// AutoName to add option only. Name supports only a single IP or OOP.
        /// </summary>
        public StatBuilder OOP => With(ActionParameters.IsOutOfPositionToEveryone).AutoName(PackageNameHelper.AddParameter(filter.Name, "OOP"));

        /// <summary>
        /// Sets IPPostflop for last (added) action in current row
        /// </summary>
        public StatBuilder IPPostflop => With(ActionParameters.IsInPositionPostflopToAllVpiped);

        /// <summary>
        /// Sets OOPPostflop for last (added) action in current row
        /// </summary>
        public StatBuilder OOPPostflop => With(ActionParameters.IsOutOfPositionPostflopToAllVpiped);

        /// <summary>
        /// Adds action to current street
        /// In EachRow mode action will be added to every ActionRow of current street,
        /// otherwise to current ActionRow if exists,
        /// otherwise will be created new ActionRow
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActionInFilter AddAction(ActionTypes type)
        {
            currentAction = new ActionInFilter { Type = type };
            if (isEachRowAction)
                filter.GetOrCreateStreetOptions(currentStreet).ActionRows.ForEach(row => row.Actions.Add(currentAction));
            else
            {
                if (currentActionRow == null)
                    currentActionRow = filter.GetOrCreateStreetOptions(currentStreet).CreateActionRow();
                currentActionRow.Actions.Add(currentAction);
            }
            return currentAction;
        }
        #endregion

        #region Flow options
        /// <summary>
        /// Sets player on BB and villain on SB
        /// </summary>
        public StatBuilder BBvsSB => PlayerOnBB.VillainOnSB;

        /// <summary>
        /// Sets player on Blinds and villain on BTN
        /// </summary>
        public StatBuilder BlindsVsBTN => PlayerOnBlinds.VillainOnBTN;

        /// <summary>
        /// Sets villain on UTG,UTG+1,...,MP2
        /// </summary>
        public StatBuilder VillainOnEP => LastVillainPosition(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2);

        /// <summary>
        /// Sets villain on SB
        /// </summary>
        public StatBuilder VillainOnSB => LastVillainPosition(Positions.SB);

        /// <summary>
        /// Sets villain on MP2
        /// </summary>
        public StatBuilder VillainOnMP2 => LastVillainPosition(Positions.MP2);

        /// <summary>
        /// Sets villain on MP1
        /// </summary>
        public StatBuilder VillainOnMP1 => LastVillainPosition(Positions.MP1);

        /// <summary>
        /// Sets villain on BB
        /// </summary>
        public StatBuilder VillainOnBB => LastVillainPosition(Positions.BB);

        /// <summary>
        /// Sets villain on CO
        /// </summary>
        public StatBuilder VillainOnCO => LastVillainPosition(Positions.CO);

        /// <summary>
        /// Sets villain on BTN
        /// </summary>
        public StatBuilder VillainOnBTN => LastVillainPosition(Positions.BTN);

        /// <summary>
        /// Sets villain on CO,BTN
        /// </summary>
        public StatBuilder VillainOnBtnCo => LastVillainPosition(Positions.CO | Positions.BTN);

        /// <summary>
        /// Sets villain on SB,BB
        /// </summary>
        public StatBuilder VillainOnBlinds => LastVillainPosition(Positions.SB | Positions.BB);

        /// <summary>
        /// Sets HandOptionParameters.PlayersPosition as pos and resets positions of all player's actions.
        /// Sets player on MP1
        /// </summary>
        public StatBuilder PlayerOnMP1 => PlayerPosition(Positions.MP1);

        /// <summary>
        /// Sets HandOptionParameters.PlayersPosition as pos and resets positions of all player's actions.
        /// Sets player on MP2
        /// </summary>
        public StatBuilder PlayerOnMP2 => PlayerPosition(Positions.MP2);

        /// <summary>
        /// Sets HandOptionParameters.PlayersPosition as pos and resets positions of all player's actions.
        /// Sets player on CO
        /// </summary>
        public StatBuilder PlayerOnCO => PlayerPosition(Positions.CO);

        /// <summary>
        /// Sets HandOptionParameters.PlayersPosition as pos and resets positions of all player's actions.
        /// Sets player on UTG,UTG+1,...,MP2
        /// </summary>
        public StatBuilder PlayerOnEP => PlayerPosition(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2);

        /// <summary>
        /// Sets HandOptionParameters.PlayersPosition as pos and resets positions of all player's actions.
        /// Sets player on BTN
        /// </summary>
        public StatBuilder PlayerOnBTN => PlayerPosition(Positions.BTN);

        /// <summary>
        /// Sets HandOptionParameters.PlayersPosition as pos and resets positions of all player's actions.
        /// Sets player on SB
        /// </summary>
        public StatBuilder PlayerOnSB => PlayerPosition(Positions.SB);

        /// <summary>
        /// Sets HandOptionParameters.PlayersPosition as pos and resets positions of all player's actions.
        /// Sets player on BB
        /// </summary>
        public StatBuilder PlayerOnBB => PlayerPosition(Positions.BB);

        /// <summary>
        /// Sets HandOptionParameters.PlayersPosition as pos and resets positions of all player's actions.
        /// Sets player on SB,BB
        /// </summary>
        public StatBuilder PlayerOnBlinds => PlayerPosition(Positions.SB | Positions.BB);

        /// <summary>
        /// Sets HandOptionParameters.PlayersPosition as not BB and resets positions of all player's actions.
        /// </summary>
        public StatBuilder PlayerNotOnBB => PlayerPosition(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB);

        /// <summary>
        /// Sets HandOptionParameters.PlayersPosition as pos and resets positions of all player's actions to any position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder PlayerPosition(Positions pos)
        {
            filter.HandOptions.AddOrSet(HandOptionParameters.PlayersPosition, (double)pos);
            filter.GetAllPlayerActions()
            .ForEach(x => x.Positions =
                           Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 |
                           Positions.CO | Positions.BTN | Positions.SB | Positions.BB);
            return AutoName(PackageNameHelper.SetPositionsVsPositions(pos, filter.VillainsPositions(), filter.Name));
        }

        /// <summary>
        /// Set position for first action in preflop by villain
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder FirstVillainPosition(Positions pos)
        {
            filter.GetStreetOptions(Streets.Preflop).ActionRows.ForEach(row =>
            {
                ActionInFilter action;
                action = row.Actions.FirstOrDefault(x => x.IsVillainsAction);
                if (action != null) action.Positions = pos;
            });
            AutoName(PackageNameHelper.SetPositionsVsPositions(filter.PlayersPositions(), pos, filter.Name));
            return this;
        }

        /// <summary>
        /// Set position for last action in preflop by villain
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder LastVillainPosition(Positions pos)
        {
            filter.GetOrCreateStreetOptions(Streets.Preflop).ActionRows.ForEach(row =>
            {
                ActionInFilter action;
                action = row.Actions.LastOrDefault(x => x.IsVillainsAction);
                if (action != null) action.Positions = pos;
            });
            AutoName(PackageNameHelper.SetPositionsVsPositions(filter.PlayersPositions(), pos, filter.Name));
            return this;
        }

        /// <summary>
        /// Throws if autoNaming is enabled
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder ThrowIfAutoNaming(string reason = null)
        {
            if (autoNaming) throw new InvalidOperationException("Autonaming can't be enabled. reason=" + reason);
            return this;
        }

        /// <summary>
        /// Adds "PlayerRaises","PlayerCalls","PlayerFolds","PlayerChecks" to current names
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder AutoNameAction(ActionTypes type)
        {
            return AutoName(PackageNameHelper.AddAction(filter.Name, type));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder AutoName(string name)
        {
            if (autoNaming) filter.Name = name;
            return this;
        }
        #endregion

        /// <summary>
        /// Adds "Bluff" suffix to current filter name
        /// </summary>
        public StatBuilder Bluff => Suffix("Bluff");

        /// <summary>
        /// Adds "suffix" suffix to current filter name
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder Suffix(string suffix)
        {
            return Name(PackageNameHelper.AddSuffix(filter.Name, $" {suffix}"));
        }

        /// <summary>
        /// Disables autonaming
        /// </summary>
        public StatBuilder DisableAutoNameing
        {
            get
            {
                autoNaming = false;
                return this;
            }
        }

        /// <summary>
        /// Enables autonaming. 
        ///  If autonaming is enabled and user present any name - it will be rewrited
        /// </summary>
        public StatBuilder EnableAutoNameing
        {
            get
            {
                autoNaming = true;
                return this;
            }
        }

        /// <summary>
        /// Adds parameter to current name
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder Parameter(string par)
        {
            return Name(PackageNameHelper.AddParameter(filter.Name, par));
        }

        /// <summary>
        /// Forcely trys to set name
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder Name(string name)
        {
            filter.Name = name;
            return this;
        }

        /// <summary>
        /// Sets name and enables/disables autonaming
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder To(string name, bool enableAutoNaming = false)
        {
            autoNaming = enableAutoNaming;
            filter.Name = name;
            return this;
        }

        /// <summary>
        /// Chanes name using function:
        /// filter.Name = func.Invoke(filter.Name)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder ChangeName(Func<string, string> func)
        {
            filter.Name = func.Invoke(filter.Name);
            return this;
        }

        /// <summary>
        /// Changes Filter. Disables autonaming
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder Change(Action<Filter> action)
        {
            autoNaming = false;
            action.Invoke(filter);
            return this;
        }

        /// <summary>
        /// Sets PlayerId for last action. For showing player's acitons in HandDetails
        /// Note: This method does not check players existence
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder Id(int id)
        {
            if (currentAction == null) throw new InvalidOperationException("Can't set playerId to undefined action");
            currentAction.PlayerId = id;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder WithHandOptions(HandOptionParameters par, double value)
        {
            filter.HandOptions.AddOrSet(par, value);
            return this;
        }

        /// <summary>
        /// Sets parameter. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder With(ActionParameters par, double value = 1)
        {
            if (currentAction == null) throw new InvalidOperationException("Can't set parameter to undefined action");
            currentAction.SetPar(par, value);
            return this;
        }

        /// <summary>
        /// Removes parameter
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder Remove(ActionParameters par)
        {
            currentAction.RemovePar(par);
            return this;
        }

        /// <summary>
        /// Sets minimum inital pot on current street
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder PotMin(double left)
        {
            return Pot(left, double.PositiveInfinity);
        }

        /// <summary>
        /// Sets inital pot range on current street
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder Pot(double left, double right)
        {
            filter.GetOrCreateStreetOptions(currentStreet).GetOrCreateStreetDetails().InitialPotRange = new Range(left, right);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder BetSizing(double left, double right, Func<Filter, IEnumerable<ActionInFilter>> getActions)
        {
            foreach (var action in getActions.Invoke(filter)) action.SetBetSizing(left, right);
            return BetSizingParameter(left, right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder BetSizingParameter(double left, double right)
        {
            return Parameter($"{left}-{right}bb");
        }

        /// <summary>
        /// Creates actions to Raise 1st - 3Bet filter
        /// Clones actions from its original 'Did 3Bet & Faced Call' filter
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder Raised1stTo3Bet()
        {
            string name = "Did 3Bet & Faced Call";
            var type = Workflow.Get<Repository<Filter>>().GetByName(name) ??
                       Filter.Create(name).VillainRaises.Id(1).FirstRaiseOnStreet.PlayerRaises.VillainCalls.EffStackAmongVpipMin(75).Id(1).LastNonFoldAction.Or.VillainRaises.Id(1).FirstRaiseOnStreet.PlayerRaises.Stack(25, 75).VillainCalls.Id(1).LastNonFoldAction.Build();
            var did3BetActionRows = type.GetStreetOptions(Streets.Preflop).ActionRows;

            return ChangeName(x => x.Replace("Raised 1st", "Did 3Bet")).Change(f => f.GetStreetOptions(Streets.Preflop).ActionRows = did3BetActionRows.CloneByProto());
        }

        /// <summary>
        /// Creates actions to Call Raise - Call 3Bet filter
        /// Clones actions from its original 'Called 3Bet' filter
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder CallRaiseToCall3Bet()
        {
            string name = "Called 3Bet";
            var type = Workflow.Get<Repository<Filter>>().GetByName(name) ??
                       Filter.Create(name).PlayerRaises.FirstRaiseOnStreet.VillainRaises.PlayerCalls.EffStackAmongVpipMin(75).LastNonFoldAction.Or.PlayerRaises.Stack(25, 75).FirstRaiseOnStreet.VillainRaises.PlayerCalls.LastNonFoldAction.Build();
            var call3BetActionRows = type.GetStreetOptions(Streets.Preflop).ActionRows;

            return ChangeName(x => x.Replace("Called Raise", "Called 3Bet")).Change(f => f.GetStreetOptions(Streets.Preflop).ActionRows = call3BetActionRows.CloneByProto());
        }

        /// <summary>
        /// Creates actions to 3Bet - Called Raise filter
        /// Clones actions from a newly built 'Called Raise' filter
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder Call3BetToCallRaise()
        {
            string name = "Called Raise";
            var type = Filter.Create(name).VillainRaises.FirstRaiseOnStreet.PlayerCalls.EffStackAmongVpipMin(75).LastNonFoldAction.Or.VillainRaises.Stack(25, 75).FirstRaiseOnStreet.PlayerCalls.LastNonFoldAction.Build();
            var callRaiseActionRows = type.GetStreetOptions(Streets.Preflop).ActionRows;

            return ChangeName(x => x.Replace("Called 3Bet", "Called Raise")).Change(f => f.GetStreetOptions(Streets.Preflop).ActionRows = callRaiseActionRows.CloneByProto());
        }

        /// <summary>
        /// Sorts name parameters and returns the filter
        /// Does not change Id
        /// This method can be used for CreateObject etc - without saving to DB
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Filter Compile()
        {
            if (filter.Name != null) filter.Name = PackageNameHelper.SortParameters(filter.Name);
            return filter;
        }

        /// <summary>
        /// Sorts name parameters and returns the filter
        /// Creates it in DB with a new Id if Id is 0, otherwise saves it
        /// Throws if Name is not defined
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Filter Build()
        {
            if (filter.Name == null) throw new InvalidOperationException("Filter name is not defined");
            filter.Name = PackageNameHelper.SortParameters(filter.Name);
            if (filter.Id == 0) { filter.Id = IdHelper.GenerateUniqueId(); Workflow.Get<Factory<Filter>>().CreateObject(filter); }
            else filter.SaveEntity();
            return filter;
        }
    }
}
