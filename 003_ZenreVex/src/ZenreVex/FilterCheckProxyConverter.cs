/*
 * Turns a Filter into a FilterCheckProxy, a set of precomputed flags, masks, short ids and
 * per-street action cases. Convert reads the filter's hand strength, action rows, positions and
 * option groups. For each street it calls ActionRowsToStreetCase, which works on proto-copier
 * clones of that street's rows. On the last action street, unless hand strength limits the hand,
 * AddCaseForOppActions builds extra rows in which the final player action is swapped for other
 * action types, and SetParIfNeeded turns that action's sizing bounds into "possible" parameters.
 * Any exception, including the null check, is logged and rethrown as InvalidOperationException
 * naming the filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.DataModel;
using ZenreVex.Config;
using Common.ObjectCopier;

namespace ZenreVex
{
  public class FilterCheckProxyConverter : IConverter<Filter, FilterCheckProxy>
  {
    /// <summary>
    /// The ArgumentNullException thrown for a null filter is caught below, so callers see an
    /// InvalidOperationException with an empty name in every failure case.
    /// </summary>
    public FilterCheckProxy Convert(Filter filter)
    {
      try
      {
        if (filter == null)
          throw new ArgumentNullException("filter");

        // IsEmptyPreflopRange is true when no cell of the preflop range is set. UsesPlayersIds is
        // true as soon as one action in any street refers to a nonzero player id.
        var res = new FilterCheckProxy()
        {
          LastActionStreet = filter.GetLastActionsStreet(),
          LastHandSrengthStreet = filter.HandStregth.Card.LastStreet(),
          VsHeroFilter = filter.IsVsHeroFilter(),
          IsEmptyPreflopRange = !filter.HandStregth.PreflopRange.Contains(true),
          BaseFilter = filter,
          UsesPlayersIds = filter.GetAllActions().Any(x => x.PlayerId != 0)
        };

        // LastStreet is the later of the last street with actions and the last street the card
        // filter looks at.
        res.LastStreet = StreetsHelper.MaxStreet(res.LastActionStreet, res.LastHandSrengthStreet);

        // Street cases are built only when the filter has actions. Each street is marked as last
        // when it equals LastActionStreet, which turns on the extra case building in
        // ActionRowsToStreetCase.
        if (res.LastActionStreet != null)
          res.StreetActions = filter.StreetsSorted().Select(s => ActionRowsToStreetCase(s, s.Street == res.LastActionStreet, filter)).ToList();

        // With an empty preflop range this block is skipped, so HandStrengthProxy stays null and
        // RequireKnownHand keeps its initial value.
        if (filter.HandStregth?.Card != null && !res.IsEmptyPreflopRange)
        {
          if (!filter.HandStregth.Card.IsEmpty || !filter.HandStregth.PreflopRange.Contains(x => !x))
          //empty card filter with full preflop range is equal to no filter at all
          {
            res.HandStrengthProxy = filter.HandStregth.Card != null ? filter.HandStregth.Card.GetHandStrengthProxy() : null;
            // Set only when the range is full and the card filter yields no postflop expression,
            // so the preflop range alone adds nothing to check.
            res.IsJustFullPreflopRange = filter.HandStregth.IsFullPreflopRange && string.IsNullOrEmpty(res.HandStrengthProxy?.Exression);
            res.IsFullPreflopRange = filter.HandStregth.IsFullPreflopRange;
            res.PreflopRangeMask = filter.HandStregth.PreflopRange.ToBitArray();
            // Example: a range holding only AA is not full and has a set cell, so the hand must be
            // known. A full range with an expression that needs no known cards gives false.
            res.RequireKnownHand =
              (!filter.HandStregth.IsFullPreflopRange && filter.HandStregth.PreflopRange.Cast<bool>().Contains(true)) //preflop range contains hand
              || (!string.IsNullOrEmpty(res.HandStrengthProxy?.Exression) && res.HandStrengthProxy.RequiresKnowCards); //postlop range conatins hand
          }
        }

        res.LastHerosActionTypeInFilter = filter.GetLastPlayersAction();

        // IsFullPreflopRange is only assigned inside the block above, so when that block is
        // skipped, this test reads the value the proxy started with. Either a partial range or a
        // non-empty card filter that has a proxy sets this flag.
        res.HasHandStrengthConditions = !(res.IsEmptyPreflopRange || res.IsFullPreflopRange) ||
          (res.HandStrengthProxy != null &&
          (!string.IsNullOrEmpty(res.HandStrengthProxy.Exression) || !res.IsEmptyPreflopRange) &&
          !(filter.HandStregth.Card?.IsEmpty ?? true));
        // Postflop and board groups are stored as short ids rather than full group objects.
        res.FilterGroupsShortIds = filter.GetPostflopGroupsIds().Select(x => x.GetFilterGroupShortId()).ToList();
        res.BoardGroupsShortIds = filter.GetBoardGroupIds().Select(x => x.GetFilterGroupShortId()).ToList();
        res.BetSizingOptions = filter.GetBetSizingOptions();


        // Unknown is normalised to All, so the bitwise narrowing below starts from the full
        // position set.
        res.PlayersPosition = (Positions)filter.HandOptions.GetValue(HandOptionParameters.PlayersPosition).ToInt();
        if (res.PlayersPosition == Positions.Unknown)
          res.PlayersPosition = Positions.All;
        // With a single preflop action row, the position is intersected bitwise with every player
        // action position that is not All. With several rows, the hand option value is kept as it
        // is.
        if (!filter.HasMultiplePreflopActionRows())
        {
          foreach (var val in filter.GetAllActions().Where(x => x.IsPlayersAction && x.Positions != Positions.All).Select(x => x.Positions))
            res.PlayersPosition &= val;
        }

        return res;
      }
      catch (Exception ex)
      {
        // The filter name goes into both the log and the wrapping exception, so a broken filter
        // can be identified.
        Logger.Main.LogException("in FilterCheckProxy.Convert: " + filter?.Name, ex);
        throw new InvalidOperationException("Corrupted filter : " + filter?.Name, ex);
      }
    }

    /// <summary>
    /// Builds one street's case from copies of its rows. For the last action street it can also add
    /// alternative opponent-response rows to ActionsOpp.
    /// </summary>
    private StreetInFilter ActionRowsToStreetCase(StreetFilterOptions streetFilter, bool lastStreet, Filter filter)
    {
      var streetFilterCopy = streetFilter.CloneByProto();
      // Each row is cloned again with a fresh copier. The parameters added below go onto these
      // clones and not onto the filter's rows.
      var actionsCase = streetFilterCopy.ActionRows.Select(new ObjectCopierProto().Clone).ToList();

      // The config switch applies only when no action in the whole filter already uses a fish or
      // reg parameter.
      if (lastStreet)
      {
        //not sure why to add this hack, there less rows in result, but not that bigger is shown in status bar, disabling it for a while
        if (ConfigStatsBuilding.I.AutoHeroIsFishOr1RegLeft && !filter.GetAllActions().Any(
          x => x.Pars.ContainsKey(ActionParameters.IsFish) ||
          x.Pars.ContainsKey(ActionParameters.IsReg) ||
          x.Pars.ContainsKey(ActionParameters.IsFishOrAtLeast2RegsLeft)))
        {
          foreach (var act in actionsCase)
          {
            var lastAction = act.Actions.LastOrDefault(x => x.IsPlayersAction);
            // Pars is a Dictionary, so Add throws if ExcludeRegVsFish is already present. Convert
            // then reports that throw as a corrupted filter.
            if (lastAction != null)
              lastAction.Pars.Add(ActionParameters.ExcludeRegVsFish, 1);
          }
        }
      }

      // StreetDetails is kept only when it differs from its default, so a default value reads as
      // null. HitActionHashes come from the copied street filter and not from the edited row
      // clones.
      var streetInFilter = new StreetInFilter
      {
        Street = streetFilter.Street,
        StreetDetails = streetFilter.StreetDetails != null && !streetFilter.StreetDetails.IsDefault() ? streetFilter.StreetDetails : null,
        IsLastStreet = lastStreet,
        HasAction = streetFilter.HasAction(),
        ActionsCase = actionsCase.Select(ActionRowToActionCase).ToList(),
        HitActionHashes = streetFilterCopy.GetActionsHashes().ToList()
      };

      if (lastStreet)
      {
        // When hand strength conditions or a partial preflop range exist, no alternative rows are
        // built and the street only records that checking opponents is not required.
        if ((filter.HandStregth?.ContainsHandStrengthConditions ?? false)
          || (filter.HandStregth?.IsPartialPreflopRange ?? false))
        {
          streetInFilter.CheckOppsIsNotRequired = true;
        }
        else
        {
          //if we have an extact hand (percentage range filter or equity range in preflop range) we can compare any actions even out of the
          //action filter because we know the exact hand type
          //so if the action is not in the range of action filter we will compare is with call and fold with 100% if the real situation

          using (var actionsCaseList = actionsCase.Select(x => x.Actions).GetEnumerator())
          {
            while (actionsCaseList.MoveNext())
            {
              var actions = actionsCaseList.Current;

              // Only rows whose final action belongs to the player get alternatives. A row ending
              // with someone else's action, or an empty row, is skipped.
              var lastAction = actions.LastOrDefault();

              if (lastAction != null && lastAction.IsPlayersAction)
              {
                // Each player action is swapped for its possible opposites. For example, Call
                // yields a Raise row and a Fold row, and Raise yields Raise, Call and Fold rows.
                // Action types not listed here yield no alternatives.
                switch (lastAction.Type)
                {
                  case ActionTypes.Bet:
                    AddCaseForOppActions(ActionTypes.Check, actions, streetInFilter, lastAction);
                    AddCaseForOppActions(ActionTypes.Bet, actions, streetInFilter, lastAction);
                  break;
                  case ActionTypes.Check:
                    // A preflop check cannot be answered with a bet, so Raise is used there.
                    // Postflop, Bet is used.
                    if (streetFilter.Street != Streets.Preflop)
                      AddCaseForOppActions(ActionTypes.Bet, actions, streetInFilter, lastAction);
                    else
                      AddCaseForOppActions(ActionTypes.Raise, actions, streetInFilter, lastAction);
                  break;
                  case ActionTypes.Call:
                    AddCaseForOppActions(ActionTypes.Raise, actions, streetInFilter, lastAction);
                    AddCaseForOppActions(ActionTypes.Fold, actions, streetInFilter, lastAction);
                  break;
                  case ActionTypes.Fold:
                    AddCaseForOppActions(ActionTypes.Raise, actions, streetInFilter, lastAction);
                    AddCaseForOppActions(ActionTypes.Call, actions, streetInFilter, lastAction);
                  break;
                  case ActionTypes.Raise:
                    AddCaseForOppActions(ActionTypes.Raise, actions, streetInFilter, lastAction);
                    AddCaseForOppActions(ActionTypes.Call, actions, streetInFilter, lastAction);
                    AddCaseForOppActions(ActionTypes.Fold, actions, streetInFilter, lastAction);

                    // Preflop raises also get a Check alternative.
                    if (streetFilter.Street == Streets.Preflop)
                    {
                      /*for preflop we need a case where everyone checked
                      since the bb option also add empty action collection in case we need to fold everone else (except BB)
                      we need to ensure it adds only once */

                      AddCaseForOppActions(ActionTypes.Check, actions, streetInFilter, lastAction);
                    }
                  break;
                }
              }
            }
          }
        }
      }

      return streetInFilter;
    }

    private ActionInFilterRow ActionRowToActionCase(ActionRow arg) => ConvActionsInFilterToCase(arg.Actions);

    /// <summary>
    /// ActionsHash is built from the short abbreviation of each action's type, so rows with the
    /// same sequence of types get the same hash whatever their parameters.
    /// </summary>
    private ActionInFilterRow ConvActionsInFilterToCase(List<ActionInFilter> actionsInFilter) => new ActionInFilterRow
    {
      Actions = actionsInFilter,
      ActionsHash = actionsInFilter.AggregateToStr((action) => action.Type.ToShortAbr())
    };

    /// <summary>
    /// Copies the row, replaces its last action with a clone of the given type, and stores the row
    /// and its hash in the street case. The clone's parameters are then rewritten after storing.
    /// The stored row holds the same clone object, so those later edits still show in ActionsOpp.
    /// </summary>
    private void AddCaseForOppActions(ActionTypes type, List<ActionInFilter> actions, StreetInFilter streetInFilter, ActionInFilter lastAction)
    {
      var actionsOpp = actions.ToList();
      var copierProto = new ObjectCopierProto();
      var oppAction = copierProto.Clone(lastAction);

      oppAction.Type = type;

      // Removes the original last action from the copied list, and the clone is then added at the
      // end, so the changed action keeps the final position.
      actionsOpp.Remove(lastAction);
      actionsOpp.Add(oppAction);

      streetInFilter.ActionsOpp.Add(ConvActionsInFilterToCase(actionsOpp));
      streetInFilter.OppActionHashes.Add(actionsOpp.AggregateToStr((x) => x.Type.ToShortAbr()));

      // Copies each amount lower bound into the matching effective-stack lower bound, keeping
      // whichever is larger. The amount keys are removed further down.
      SetParIfNeeded(oppAction.Pars, ActionParameters.AmountInBBLeft, ActionParameters.EffStacksizeInBBLeft);
      SetParIfNeeded(oppAction.Pars, ActionParameters.AmountInMLeft, ActionParameters.EffStacksizeInMLeft);
      SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToInitialPotLeft, ActionParameters.EffStacksizeToInitPotLeft);
      SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToPotLeft, ActionParameters.EffStacksizeToPotLeft);
      SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToPrevActionLeft, ActionParameters.EffStacksizeToPrevActionLeft);

      // IsFirstRaiseOnStreet becomes IsFirstRaiseOnStreetPossible, and the old key is dropped at
      // once.
      SetParIfNeeded(oppAction.Pars, ActionParameters.IsFirstRaiseOnStreet, ActionParameters.IsFirstRaiseOnStreetPossible, true);

      // For a Call or Raise, every amount and stack-ratio bound, left and right, is moved into the
      // matching call-range or raise-range parameter. This describes the size the original action
      // could have had, not the size of the substitute.
      if (lastAction.Type == ActionTypes.Call || lastAction.Type == ActionTypes.Raise)
      {
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountInBBLeft))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountInBBLeft,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeInBBLeft : ActionParameters.PossibleRaiseRangeInBBLeft));
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountInBBRight))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountInBBRight,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeInBBRight : ActionParameters.PossibleRaiseRangeInBBRight));
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountInMLeft))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountInMLeft,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeInMLeft : ActionParameters.PossibleRaiseRangeInMLeft));
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountInMRight))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountInMRight,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeInMRight : ActionParameters.PossibleRaiseRangeInMRight));
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountToPotLeft))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToPotLeft,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeToPotLeft : ActionParameters.PossibleRaiseRangeToPotLeft));
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountToPotRight))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToPotRight,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeToPotRight : ActionParameters.PossibleRaiseRangeToPotRight));
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountToInitialPotLeft))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToInitialPotLeft,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeToInitialPotLeft : ActionParameters.PossibleRaiseRangeToInitialPotLeft));
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountToInitialPotRight))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToInitialPotRight,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeToInitialPotRight : ActionParameters.PossibleRaiseRangeToInitialPotRight));
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountToPrevActionLeft))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToPrevActionLeft,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeToPrevActionLeft : ActionParameters.PossibleRaiseRangeToPrevActionLeft));
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountToPrevActionRight))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToPrevActionRight,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeToPrevActionRight : ActionParameters.PossibleRaiseRangeToPrevActionRight));
        if (oppAction.Pars.ContainsKey(ActionParameters.BetSizeToEffStackLeft))
          SetParIfNeeded(oppAction.Pars, ActionParameters.BetSizeToEffStackLeft,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeToEffStacksizeLeft : ActionParameters.PossibleRaiseRangeToEffStacksizeLeft));
        if (oppAction.Pars.ContainsKey(ActionParameters.BetSizeToEffStackRight))
          SetParIfNeeded(oppAction.Pars, ActionParameters.BetSizeToEffStackRight,
            (lastAction.Type == ActionTypes.Call ? ActionParameters.PossibleCallRangeToEffStacksizeRight : ActionParameters.PossibleRaiseRangeToEffStacksizeRight));
      }

      // For a Bet, only the left bounds are kept, as possible bet amounts. Any right bounds are
      // simply dropped below.
      if (lastAction.Type == ActionTypes.Bet)
      {
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountInBBLeft))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountInBBLeft, ActionParameters.PossibleBetAmountInBBLeft);
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountInMLeft))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountInMLeft, ActionParameters.PossibleBetAmountInMLeft);
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountToPotLeft))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToPotLeft, ActionParameters.PossibleBetAmountToPotLeft);
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountToInitialPotLeft))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToInitialPotLeft, ActionParameters.PossibleBetAmountToInitialPotLeft);
        if (oppAction.Pars.ContainsKey(ActionParameters.AmountToPrevActionLeft))
          SetParIfNeeded(oppAction.Pars, ActionParameters.AmountToPrevActionLeft, ActionParameters.PossibleBetAmountToPrevActionLeft);
      }

      // Every sizing bound is removed after being translated, so the substitute action is not
      // limited by the original action's size.
      oppAction.Pars.RemoveIfExists(ActionParameters.AmountInBBLeft);
      oppAction.Pars.RemoveIfExists(ActionParameters.AmountInMLeft);
      oppAction.Pars.RemoveIfExists(ActionParameters.AmountToInitialPotLeft);
      oppAction.Pars.RemoveIfExists(ActionParameters.AmountToPotLeft);
      oppAction.Pars.RemoveIfExists(ActionParameters.AmountToPrevActionLeft);
      oppAction.Pars.RemoveIfExists(ActionParameters.BetSizeToEffStackLeft);

      oppAction.Pars.RemoveIfExists(ActionParameters.AmountInBBRight);
      oppAction.Pars.RemoveIfExists(ActionParameters.AmountInMRight);
      oppAction.Pars.RemoveIfExists(ActionParameters.AmountToInitialPotRight);
      oppAction.Pars.RemoveIfExists(ActionParameters.AmountToPotRight);
      oppAction.Pars.RemoveIfExists(ActionParameters.AmountToPrevActionRight);
      oppAction.Pars.RemoveIfExists(ActionParameters.BetSizeToEffStackRight);

      // Allin constraints are turned into "possible" flags for raises and calls. Then both raw
      // allin keys are removed, which also covers Bet, Check and Fold, where they are dropped
      // without translation.
      if (lastAction.Type == ActionTypes.Raise)
      {
        SetParIfNeeded(oppAction.Pars, ActionParameters.ExcludeAllin, ActionParameters.IsRaiseNotAllinPossible);
      }
      else if (lastAction.Type == ActionTypes.Call)
      {
        SetParIfNeeded(oppAction.Pars, ActionParameters.OnlyAllin, ActionParameters.IsCallAllinPossible);
        SetParIfNeeded(oppAction.Pars, ActionParameters.ExcludeAllin, ActionParameters.IsCallNotAllinPossible);
      }

      oppAction.Pars.RemoveIfExists(ActionParameters.OnlyAllin);
      oppAction.Pars.RemoveIfExists(ActionParameters.ExcludeAllin);

      // Uses Add, so an IsRaisePossible key already present on the cloned action would throw.
      if (lastAction.Type == ActionTypes.Raise)
        oppAction.Pars.Add(ActionParameters.IsRaisePossible, 1);
    }

    /// <summary>
    /// Does nothing when oldPar is absent. Otherwise newPar ends up as the larger of the two
    /// values. Example: old 3 and new 5 stay at 5, while old 3 and new 2 become 3. When removeOld
    /// is true, oldPar is then removed.
    /// </summary>
    private void SetParIfNeeded(Dictionary<ActionParameters, double> pars, ActionParameters oldPar, ActionParameters newPar, bool removeOld = false)
    {
      if (pars.ContainsKey(oldPar))
      {
        if (!pars.ContainsKey(newPar) || pars[newPar] < pars[oldPar])
          pars.AddOrSet(newPar, pars[oldPar]);

        if (removeOld)
          pars.Remove(oldPar);
      }
    }
  }
}
