/*
 * Matches one parsed hand against a filter proxy and reports which players' nicknames satisfy it.
 * Both public entry points first reject the whole hand with quick hand-level tests: street reach,
 * known cards, hand options, street details, and whether the stored action sequences of each
 * filtered street contain any wanted hash. They then walk the players and run CheckActions street
 * by street, sharing one list of player-id bindings across a player's streets so that a filter
 * slot bound on one street stays bound on later ones. CheckFilterExtraData also tracks
 * opportunities on the filter's last street and folds preflop range and hand-strength results into
 * hit, case and opportunity flags, which CheckFilter reduces to the flags alone. Failures inside
 * either entry point are logged and rethrown wrapped in CheckFilterException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;


namespace ZenreVex
{
    public partial class HandAnalyzer
    {
        /// <summary>
        /// The hand under analysis. Every check reads its streets, players and hand-level values,
        /// and CheckHandOptions is passed this same instance.
        /// </summary>
        private Hand hand;
        /// <summary>
        /// Answers the hand-strength part of a filter for one nickname, through HitsCase in
        /// CheckCases and CheckHandForFilter in CheckFilterExtraData.
        /// </summary>
        private HandStrengthAnalyzer handStrengthAnalyzer;
        /// <summary>
        /// Per street, the hand's action sequences grouped by a hash string. Each inner list is one
        /// sequence of ActionInHand, which CheckActions pairs index by index with a filter row
        /// whose ActionsHash equals the key. A street missing from the outer dictionary makes the
        /// indexer throw, and the entry points wrap that in CheckFilterException.
        /// </summary>
        private Dictionary<Streets, Dictionary<string, List<List<ActionInHand>>>> subActions;
        /// <summary>
        /// Hero seat flags read only by CheckHandOptions for the HeroOnBb, HeroOnSB and
        /// HeroOnSBOrBB options; while a flag is false, the matching option rejects the hand.
        /// </summary>
        private bool IsHeroOnBB = false;
        private bool IsHeroOnSB = false;
        private bool IsHeroOnSBorBB = false;

        /// <summary>
        /// Player statistics source for filter actions that carry StatRanges. When it is null, stat
        /// ranges are not checked at all, and such actions pass on their other conditions alone.
        /// </summary>
        private IActionHitsStatRanges actionStatRanges;
        
        public bool IsHeroInHand;
        /// <summary>
        /// Compared by nickname in the IsHeroByNickname and IsNotHeroByNickname parameters. When it
        /// is null, the null-conditional yields null, so IsHeroByNickname fails for any action that
        /// has a nickname and IsNotHeroByNickname passes.
        /// </summary>
        public PlayerInHand HeroPlayer;

        /// <summary>
        /// Returns the nicknames of players who hit the filter's actions, preflop range and
        /// hand-strength expression. It returns null when nobody hits or the hand is rejected
        /// early, so an empty list is never returned.
        /// </summary>
        public List<string> CheckCases([NotNull] FilterCheckProxy filter)
        {
            try
            {
                // Rejects the hand when the filter needs actions on a street the hand never
                // reached with an action, or the hand has no action yet. It also rejects when the
                // filter needs hand strength past the last street dealt, needs known cards the
                // hand lacks, or is a vs-hero filter on a hand with no known cards that is not
                // dynamic.
                if (filter.LastActionStreet.HasValue && (hand.IsInInitialState || filter.LastActionStreet.Value > hand.LastStreetWithAction) ||
                    filter.LastHandSrengthStreet > hand.LastStreet || (!hand.HasKnownCards && filter.RequireKnownHand) ||
                    (filter.VsHeroFilter && !hand.HasKnownCards && !hand.IsDynamic))
                    return null;

                // Every hand option must pass; an empty option set passes.
                if (!CheckHandOptions(hand, filter.BaseFilter.HandOptions))
                    return null;

                // Checks each street before looking at players. A street with filter actions must
                // satisfy its pot and player-count details and must hold at least one of the
                // filter's hit hashes among the hand's sequences; otherwise no player can match.
                foreach (var streetInFilter in filter.StreetActions)
                {
                    if (streetInFilter.HasAction)
                    {
                        if (streetInFilter.StreetDetails != null && !CheckStreetDetails(streetInFilter.StreetDetails, streetInFilter.Street))
                            return null;

                        // Indexing throws when the street has no entry, and the catch below wraps
                        // that like any other failure.
                        Dictionary<string, List<List<ActionInHand>>> subs = subActions[streetInFilter.Street];
                        // One hit hash present is enough at this stage; CheckActions then tests
                        // the actual sequences for each player.
                        if (!streetInFilter.HitActionHashes.Any(subs.ContainsKey))
                            return null;
                    }
                }

                var result = new List<string>();
                // The order of hand.Players decides the order of nicknames in the result.
                foreach (var player in hand.Players)
                {
                    // The explicit null checks are needed because a lifted comparison against a
                    // null street is false and would exclude every player. The position test
                    // treats PlayersPosition as a bit mask, so a player passes when any of its
                    // position bits is also set in the filter.
                    if ((filter.LastStreet == null || player.LastSeenStreet >= filter.LastStreet)
                        && (filter.LastActionStreet == null || player.LastActionStreet >= filter.LastActionStreet)
                        && (player.IsCardsKnown || !filter.RequireKnownHand)
                        && (filter.PlayersPosition & player.Position) != 0)
                    {
                        // Starts false, so when the filter has a last action street, at least one
                        // street must have actions to check, and every such street must match for
                        // the player to count.
                        bool hit = false;
                        var extData = new CheckFilterResult();

                        if (filter.LastActionStreet != null)
                        {
                            // Shared by all streets of this player, so a player id bound to a
                            // nickname on an earlier street must map to the same nickname on later
                            // ones. A fresh list per player keeps bindings from leaking between
                            // players.
                            var nicknameIds = new List<IdNickname>();
                            foreach (var streetInFilter in filter.StreetActions)
                            {
                                if (!streetInFilter.HasAction) continue;

                                StreetData currentStreetData = hand.GetStreetData(streetInFilter.Street);
                                Dictionary<string, List<List<ActionInHand>>> subs = subActions[streetInFilter.Street];
                                hit = CheckActions(streetInFilter.ActionsCase, currentStreetData, streetInFilter.Street, player.Nickname,
                                    subs, out extData.HitedAction, nicknameIds, filter);
                                // The first street that fails ends the walk, so later streets are
                                // not checked for this player.
                                if (!hit)
                                    break;
                            }
                        }
                        else
                        {
                            hit = true;
                        }

                        if (hit)
                        {
                            // When IsJustFullPreflopRange is set or the filter has no
                            // hand-strength conditions, the action hit alone admits the player,
                            // whether or not their cards are known. Otherwise an empty or full
                            // range passes outright, while a partial range needs known cards and
                            // the mask entry at PreflopCardsNmb, with the index kept within 0 to
                            // 168 before the mask is read.
                            if (filter.IsJustFullPreflopRange || !filter.HasHandStrengthConditions)
                                result.Add(player.Nickname);
                            else if (filter.IsEmptyPreflopRange || filter.IsFullPreflopRange ||
                                     (player.IsCardsKnown && player.PreflopCardsNmb >= 0 && player.PreflopCardsNmb < 169 &&
                                      filter.PreflopRangeMask[player.PreflopCardsNmb]))
                            {
                                // A missing hand-strength proxy or expression counts as a pass;
                                // otherwise the analyzer decides for this nickname.
                                if (filter.HandStrengthProxy?.Exression == null || handStrengthAnalyzer.HitsCase(filter.HandStrengthProxy, player.Nickname))
                                    result.Add(player.Nickname);
                            }
                        }
                    }
                }

                // Null rather than an empty list signals no match, in line with the early returns
                // above.
                return result.Count > 0 ? result : null;
            }
            catch (Exception e)
            {
                // The wrapper carries the base filter and the hand, so the failing combination can
                // be identified. The original exception is what gets logged here, and the wrapper
                // is what callers receive.
                var newE = new CheckFilterException("Error while checking filter in CheckCases", filter.BaseFilter, hand, e);
                LogSessions.Main.LogExceptionUnique("in CheckCases", e);
                throw newE;
            }
        }

        /// <summary>
        /// Runs the same matching as CheckFilterExtraData and keeps only each player's HitCaseOpp.
        /// A null result passes through unchanged because of the null-conditional.
        /// </summary>
        public Dictionary<string, HitCaseOpp> CheckFilter([NotNull] FilterCheckProxy filter)
        {
            var res = CheckFilterExtraData(filter);
            return res?.ToDictionary(kv => kv.Key, kv => kv.Value.HitCaseOpp);
        }

        /// <summary>
        /// Returns, per nickname, the hit, case and opportunity flags plus the action last
        /// examined, or null when no player qualifies or the hand is rejected early. Unlike
        /// CheckCases, a player can appear with only an opportunity on the filter's last street. A
        /// player outside a partial preflop range can still be listed, with Case false.
        /// </summary>
        public Dictionary<string, CheckFilterResult> CheckFilterExtraData([NotNull] FilterCheckProxy filter)
        {
            try
            {
                // Operator precedence makes the first test read as "the filter's last action
                // street is later than the hand's last street with action". Unlike CheckCases,
                // there is no separate test for a hand still in its initial state; the remaining
                // rejections are the same as in CheckCases.
                if (filter.LastActionStreet.HasValue && filter.LastActionStreet.Value <= hand.LastStreetWithAction == false
                    || filter.LastHandSrengthStreet > hand.LastStreet || (!hand.HasKnownCards && filter.RequireKnownHand) || (filter.VsHeroFilter && !hand.HasKnownCards && !hand.IsDynamic))
                    return null;

                if (!CheckHandOptions(hand, filter.BaseFilter.HandOptions))
                    return null;

                // Reset for each street with actions, so after the loop it holds the result for
                // the last such street only. The player loop uses it to decide whether the last
                // street's case rows are worth checking.
                bool villainComboisFound = false;
                foreach (var streetInFilter in filter.StreetActions)
                {
                    if (streetInFilter.HasAction)
                    {
                        villainComboisFound = false;
                        bool heroComboIsFound = false;
                        if (streetInFilter.StreetDetails != null && !CheckStreetDetails(streetInFilter.StreetDetails, streetInFilter.Street))
                            return null;

                        Dictionary<string, List<List<ActionInHand>>> subs = subActions[streetInFilter.Street];
                        for (var i = 0; i < streetInFilter.HitActionHashes.Count; i++)
                        {
                            if (subs.ContainsKey(streetInFilter.HitActionHashes[i]))
                            {
                                villainComboisFound = true;
                                break;
                            }
                        }

                        // On the filter's last street, when the hand holds no case hash, the
                        // opportunity hashes are tried, so players who only had the chance to act
                        // can still be reported. CheckOppsIsNotRequired turns this off.
                        if (streetInFilter.IsLastStreet && !villainComboisFound && !streetInFilter.CheckOppsIsNotRequired)
                        {
                            for (var i = 0; i < streetInFilter.OppActionHashes.Count; i++)
                            {
                                if (subs.ContainsKey(streetInFilter.OppActionHashes[i]))
                                {
                                    heroComboIsFound = true;
                                    break;
                                }
                            }
                        }

                        // A street passes with a case hash, or, on the last street only, with an
                        // opportunity hash; earlier streets need a case hash.
                        if (!villainComboisFound && !(streetInFilter.IsLastStreet && heroComboIsFound))
                            return null;
                    }
                }

                var result = new Dictionary<string, CheckFilterResult>();
                foreach (var player in hand.Players)
                {
                    // Filters on LastActionStreet rather than the LastSeenStreet used in
                    // CheckCases, and has no separate last-action-street test. The lifted
                    // comparison is false when filter.LastStreet is null, so the null check after
                    // it still decides that case.
                    if ((player.LastActionStreet >= filter.LastStreet || filter.LastStreet == null)
                        && (player.IsCardsKnown || !filter.RequireKnownHand)
                        && (filter.PlayersPosition & player.Position) != 0)
                    {
                        // villainComboHit records the case rows hitting and heroComboHits records
                        // the opportunity rows hitting. Despite the names, both concern the player
                        // being evaluated.
                        bool villainComboHit = false;
                        bool heroComboHits = false;
                        var extData = new CheckFilterResult();

                        if (filter.LastActionStreet != null)
                        {
                            var nicknameIds = new List<IdNickname>();
                            foreach (var streetInFilter in filter.StreetActions)
                            {
                                if (!streetInFilter.HasAction) continue;

                                StreetData currentStreetData;
                                Dictionary<string, List<List<ActionInHand>>> subs;

                                // Case rows are always checked on earlier streets. On the last
                                // street they are checked only when the hand-level pass found a
                                // case hash there; otherwise that street goes straight to the
                                // opportunity rows.
                                if (villainComboisFound || !streetInFilter.IsLastStreet)
                                {
                                    currentStreetData = hand.GetStreetData(streetInFilter.Street);
                                    subs = subActions[streetInFilter.Street];
                                    villainComboHit = CheckActions(streetInFilter.ActionsCase, currentStreetData,
                                        streetInFilter.Street, player.Nickname, subs, out extData.HitedAction,
                                        nicknameIds, filter);
                                }
                                else
                                {
                                    villainComboHit = false;
                                }

                                // Opportunity rows are tried only on the last street and only when
                                // the case rows missed. They reuse the same id bindings and
                                // overwrite HitedAction.
                                if (!villainComboHit && streetInFilter.IsLastStreet &&
                                    !streetInFilter.CheckOppsIsNotRequired)
                                {
                                    currentStreetData = hand.GetStreetData(streetInFilter.Street);
                                    subs = subActions[streetInFilter.Street];
                                    heroComboHits = CheckActions(streetInFilter.ActionsOpp, currentStreetData,
                                        streetInFilter.Street, player.Nickname, subs, out extData.HitedAction,
                                        nicknameIds, filter);
                                }

                                // Stops when an earlier street misses, because the player cannot
                                // reach the last street's situation, or when the last street's
                                // case rows hit. An earlier street that hits moves on to the next
                                // one.
                                if (!villainComboHit && !streetInFilter.IsLastStreet || villainComboHit && streetInFilter.IsLastStreet) break;
                            }

                            // A case hit implies the opportunity, so heroComboHits ends true
                            // whenever villainComboHit is true. Example: the preflop case hits,
                            // and on the flop, as last street, the case misses but the opportunity
                            // rows hit; this gives villainComboHit false and heroComboHits true.
                            heroComboHits |= villainComboHit;
                        }
                        else
                        {
                            // Without action conditions, every position-eligible player counts as
                            // both a case and an opportunity.
                            villainComboHit = true;
                            heroComboHits = true;
                        }

                        if (villainComboHit || heroComboHits)
                        {
                            if (filter.IsJustFullPreflopRange || !filter.HasHandStrengthConditions)
                            {
                                // The first flag also needs known cards unless the range is empty.
                                // The second is the action case hit alone, and the third is the
                                // opportunity, which already includes a case hit.
                                extData.HitCaseOpp = new HitCaseOpp(((player.IsCardsKnown || filter.IsEmptyPreflopRange) && villainComboHit),
                                    villainComboHit, heroComboHits);
                                result.Add(player.Nickname, extData);
                            }
                            else
                            {
                                // Range flags come before hand strength. An empty range passes all
                                // three flags. A full range passes Case and Opp but still needs
                                // known cards for Hit. A partial range needs known cards and the
                                // mask bit at PreflopCardsNmb, and short-circuiting keeps the mask
                                // from being read when cards are unknown.
                                var hitStrength = new HitCaseOpp
                                {
                                    Hit = filter.IsEmptyPreflopRange || (player.IsCardsKnown &&
                                          (filter.IsFullPreflopRange || filter.PreflopRangeMask[player.PreflopCardsNmb])),
                                    Case = filter.IsEmptyPreflopRange || filter.IsFullPreflopRange ||
                                           (player.IsCardsKnown && filter.PreflopRangeMask[player.PreflopCardsNmb]),
                                    Opp = filter.IsEmptyPreflopRange || filter.IsFullPreflopRange || player.IsCardsKnown
                                };

                                // A player whose cards are unknown under a partial range has no
                                // opportunity and is left out of the result.
                                if (hitStrength.Opp)
                                {
                                    // Without a hand-strength expression, both strength flags
                                    // default to true, so only the action and range flags matter.
                                    var strengthCase = filter.HandStrengthProxy != null && filter.HandStrengthProxy.Exression != null
                                        ? handStrengthAnalyzer.CheckHandForFilter(filter.HandStrengthProxy, player.Nickname)
                                        : new CaseOpp { Case = true, Opp = true };

                                    if (!filter.IsFullPreflopRange && !filter.IsEmptyPreflopRange)
                                    {
                                        if (!player.IsCardsKnown)
                                            continue;
                                        // Under a partial range, the strength case is narrowed by
                                        // the range, so a player outside it keeps the opportunity
                                        // but loses the case.
                                        strengthCase.Case &= filter.PreflopRangeMask[player.PreflopCardsNmb];
                                    }

                                    // The player is listed only when the hand-strength check
                                    // reports an opportunity.
                                    if (strengthCase.Opp)
                                    {
                                        // Hit and Case both need the action case hit. Opp comes
                                        // from the range flags alone, because reaching this point
                                        // already required a case or opportunity hit in the
                                        // actions. Example: known cards inside a partial range,
                                        // case rows missed, opportunity rows hit, strength Case
                                        // and Opp true; this gives Hit false, Case false, Opp
                                        // true.
                                        extData.HitCaseOpp = new HitCaseOpp(villainComboHit && strengthCase.Case && hitStrength.Hit,
                                            villainComboHit && strengthCase.Case && hitStrength.Case,
                                            hitStrength.Opp);
                                        result.Add(player.Nickname, extData);
                                    }
                                }
                            }
                        }
                    }
                }

                return result.Count > 0 ? result : null;
            }
            catch (Exception e)
            {
                // Unlike CheckCases, the wrapper itself is what gets logged here.
                var newE = new CheckFilterException("Error while CheckFilterExtraData", filter.BaseFilter, hand, e);
                LogSessions.Main.LogExceptionUnique("in CheckFilterExtraData", newE);
                throw newE;
            }
        }

        /// <summary>
        /// Passes when no details are set. Otherwise the street's initial pot in big blinds and its
        /// player count must both fall within the filter's ranges, by whatever bounds rule the
        /// range type's Contains applies.
        /// </summary>
        private bool CheckStreetDetails(StreetDetails inFilter, Streets street)
        {
            if (inFilter == null)
                return true;

            StreetData currentStreetData = hand.GetStreetData(street);

            if (!inFilter.InitialPotRange.Contains(currentStreetData.InitialPotInBB))
                return false;

            if (!inFilter.InitialPlayersCountRange.Contains(currentStreetData.PlayersCount))
                return false;

            return true;
        }

        /// <summary>
        /// Returns true at the first stored sequence that satisfies any filter row, trying rows in
        /// order and, for each row, the sequences stored under its hash. nickname is the player
        /// being evaluated and separates that player's actions from everyone else's. On success,
        /// bindings made during the match are appended to nicknameIds for the caller's later
        /// streets. hitedAction receives the last action examined, whether or not a match was
        /// found.
        /// </summary>
        private bool CheckActions(List<ActionInFilterRow> actionRowsInFilter, StreetData currentStreetData, Streets street, string nickname,
            Dictionary<string, List<List<ActionInHand>>> subs, out ActionInHand hitedAction, List<IdNickname> nicknameIds, FilterCheckProxy filter)
        {
            // Stays null when no row has stored sequences.
            hitedAction = null;
            for (var j = 0; j < actionRowsInFilter.Count; j++)
            {
                ActionInFilterRow actionInFilterRow = actionRowsInFilter[j];
                // A row whose hash has no stored sequences cannot match and is skipped.
                if (!subs.TryGetValue(actionInFilterRow.ActionsHash, out List<List<ActionInHand>> matchesList)) continue;
                
            
                for (var index = 0; index < matchesList.Count; index++)
                {
                    var match = matchesList[index];

                    var checkHits = true;

                    // Holds bindings made while trying this one sequence. A new list per sequence
                    // means a failed attempt leaves nothing behind, and the list stays null when
                    // the filter does not use player ids.
                    List<IdNickname> localNicknameIds = null;
                    for (var i = 0; i < actionInFilterRow.Actions.Count; i++)
                    {
                        ActionInFilter actionInFilter = actionInFilterRow.Actions[i];
                        // The sequence is paired by index with the row's actions, so each stored
                        // sequence must hold at least as many actions as the row it is filed
                        // under.
                        ActionInHand actionInHand = match[i];
                        if (filter.UsesPlayersIds)
                        {
                            if (localNicknameIds == null) localNicknameIds = new List<IdNickname>();
                            // IdNickname is a struct, so FirstOrDefault returns a default value
                            // with a null nickname and a zero id when nothing is bound. Union
                            // drops entries that are equal field by field.
                            IdNickname idNickname =
                                nicknameIds.Union(localNicknameIds).FirstOrDefault(x => x.Nickname == actionInHand.Nickname);
                            if (actionInFilter.PlayerId > 0)
                            {
                                // A nickname already bound to a different id fails. Example: a row
                                // with ids 1 then 2, where both actions are by the same player,
                                // binds that nickname to 1 on the first action, so the second
                                // action fails here.
                                if (((default(IdNickname)).Equals(idNickname) == false) && idNickname.Id != actionInFilter.PlayerId)
                                {
                                    checkHits = false;
                                    break;
                                }

                                // An id already bound to a different nickname also fails. When the
                                // id is unbound, the default struct gives a null nickname and this
                                // check passes.
                                string actionInHandPlayerNickname =
                                    nicknameIds.Union(localNicknameIds).FirstOrDefault(x => x.Id == actionInFilter.PlayerId).Nickname;
                                if (actionInHandPlayerNickname != null && actionInHandPlayerNickname != actionInHand.Nickname)
                                {
                                    checkHits = false;
                                    break;
                                }
                            }
                        }

                        // Set before the checks below, so the caller sees the action being
                        // examined even when the match fails on it.
                        hitedAction = actionInHand;

                        // With IsPlayersAction set, the action must be by the evaluated player;
                        // otherwise it must be by someone else.
                        if (actionInFilter.IsPlayersAction && actionInHand.Nickname != nickname ||
                            !actionInFilter.IsPlayersAction && nickname == actionInHand.Nickname)
                        {
                            checkHits = false;
                            break;
                        }

                        // Positions is a bit mask, and the action's position needs at least one
                        // bit in common with it.
                        if ((actionInHand.Position & actionInFilter.Positions) == 0)
                        {
                            checkHits = false;
                            break;
                        }

                        // Every parameter must pass, and the loop stops at the first failure. Left
                        // keys are inclusive lower bounds and Right keys inclusive upper bounds on
                        // the same measure. Keys with no case here are ignored.
                        foreach (var actionPar in actionInFilter.Pars)
                        {
                            switch (actionPar.Key)
                            {
                                case ActionParameters.IsFirstNonFoldActionOnStreet:
                                    if (actionInHand.NotFoldHappedBefore)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsLastNonFoldActionOnStreet:
                                    if (!actionInHand.IsLastNotFoldActionOnStreet)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsFirstRaiseOnStreet:
                                    if (!actionInHand.IsFirstRaiseActionOnStreet)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsFirstRaiseOnStreetPossible:
                                    if (!actionInHand.IsFirstRaiseActionOnStreetPossible)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsInPositionToEveryone:
                                    if (!actionInHand.IsInPositionToPlayersLeft)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsOutOfPositionToEveryone:
                                    if (!actionInHand.IsOutOfPositionToPlayersLeft)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsInPositionPostflopToAllVpiped:
                                    if (!actionInHand.IsInPositionToPlayersVpiped)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsOutOfPositionPostflopToAllVpiped:
                                    if (!actionInHand.IsOutOfPositionToPlayersVpiped)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsLastPlayersActionOnStreet:
                                    if (!actionInHand.IsLastPlayersActionOnStreet)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsFirstPlayersActionOnStreet:
                                    if (!actionInHand.IsFirstPlayersActionOnStreet)
                                        checkHits = false;
                                    break;
                                // Example: AmountInBBLeft 2 together with AmountInBBRight 3 keeps
                                // actions whose effective amount is from 2 to 3 big blinds
                                // inclusive.
                                case ActionParameters.AmountInBBLeft:
                                    if (actionInHand.AmountEffInBB < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.AmountInBBRight:
                                    if (actionInHand.AmountEffInBB > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.AmountInMLeft:
                                    if (actionInHand.AmountEffInM < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.AmountInMRight:
                                    if (actionInHand.AmountEffInM > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.AmountToInitialPotLeft:
                                    if (actionInHand.AmountToInitialPot < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.AmountToInitialPotRight:
                                    if (actionInHand.AmountToInitialPot > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.AmountToPotLeft:
                                    if (actionInHand.AmountToPot < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.AmountToPotRight:
                                    if (actionInHand.AmountToPot > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.AmountToPrevActionLeft:
                                    if (actionInHand.AmountToPrevAction < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.AmountToPrevActionRight:
                                    if (actionInHand.AmountToPrevAction > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeInBBLeft:
                                    if (actionInHand.EffStacksizeInBB < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeInBBRight:
                                    if (actionInHand.EffStacksizeInBB > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeInMLeft:
                                    if (actionInHand.EffStacksizeInM < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeInMRight:
                                    if (actionInHand.EffStacksizeInM > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeAmongVpipedInBBLeft:
                                    if (actionInHand.EffStacksizeAmongVpipedInBB < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeAmongVpipedInBBRight:
                                    if (actionInHand.EffStacksizeAmongVpipedInBB > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeAmongVpipedInMLeft:
                                    if (actionInHand.EffStacksizeAmongVpipedInM < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeAmongVpipedInMRight:
                                    if (actionInHand.EffStacksizeAmongVpipedInM > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PotBeforeActionLeft:
                                    if (actionInHand.PotBeforeAction < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PotBeforeActionRight:
                                    if (actionInHand.PotBeforeAction > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.StacksizeInBBLeft:
                                    if (actionInHand.StacksizeInBB < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.StacksizeInBBRight:
                                    if (actionInHand.StacksizeInBB > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.StacksizeInMLeft:
                                    if (actionInHand.StacksizeInM < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.StacksizeInMRight:
                                    if (actionInHand.StacksizeInM > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.StacksizeToInitPotLeft:
                                    if (actionInHand.StacksizeToInitialPot < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.StacksizeToInitPotRight:
                                    if (actionInHand.StacksizeToInitialPot > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.ExcludeAllin:
                                    if (actionInHand.IsAlmostAllin)
                                        checkHits = false;
                                    break;
                                case ActionParameters.OnlyAllin:
                                    if (!actionInHand.IsAlmostAllin)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsHeroByNickname:
                                    if (actionInHand.Nickname != HeroPlayer?.Nickname)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsNotHeroByNickname:
                                    if (actionInHand.Nickname == HeroPlayer?.Nickname)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsHeroLeftInHand:
                                    if (!actionInHand.IsHeroByConfigLeftInHand)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsReg:
                                    if (!actionInHand.IsReg)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsFish:
                                    if (!actionInHand.IsFish)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsFishOrAtLeast2RegsLeft:
                                    if (!actionInHand.IsFishOrAtLeast2RegsLeft)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeToInitPotLeft:
                                    if (actionInHand.EffStacksizeToInitPot < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeToInitPotRight:
                                    if (actionInHand.EffStacksizeToInitPot > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeToPotLeft:
                                    if (actionInHand.EffStacksizeToPot < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeToPotRight:
                                    if (actionInHand.EffStacksizeToPot > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeToPrevActionLeft:
                                    if (actionInHand.EffStacksizeToPrevAction < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.EffStacksizeToPrevActionRight:
                                    if (actionInHand.EffStacksizeToPrevAction > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.ExcludeRegVsFish:
                                    if (actionInHand.IsRegVsFishAction)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsRaisePossible:
                                    if (!actionInHand.IsRaisePossible)
                                        checkHits = false;
                                    break;
                                case ActionParameters.BetSizeToEffStackLeft:
                                    if (actionInHand.AmountToEffectiveStack < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.BetSizeToEffStackRight:
                                    if (actionInHand.AmountToEffectiveStack > actionPar.Value)
                                        checkHits = false;
                                    break;
                                // The call amount is converted to big blinds and passed through
                                // RoundDeviation before the bound is compared.
                                case ActionParameters.PossibleCallRangeInBBLeft:
                                    if ((actionInHand.AmountToCall / hand.BBAmount).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleCallRangeInBBRight:
                                    if ((actionInHand.AmountToCall / hand.BBAmount).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                // For the possible raise range, the Left bound is tested against
                                // the largest possible raise and the Right bound against the
                                // smallest. The action therefore passes when the possible raise
                                // interval overlaps the filter interval. Example: raises possible
                                // from 6 to 20 big blinds pass a Left of 15, because 20 is not
                                // below 15, and fail a Right of 5, because 6 exceeds it.
                                case ActionParameters.PossibleRaiseRangeInBBLeft:
                                    if ((actionInHand.PossibleRaiseAmountRange.Right / hand.BBAmount).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleRaiseRangeInBBRight:
                                    if ((actionInHand.PossibleRaiseAmountRange.Left / hand.BBAmount).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                // Only a Left bound exists for possible bet amounts, and it is
                                // tested against the largest possible bet.
                                case ActionParameters.PossibleBetAmountInBBLeft:
                                    if ((actionInHand.PossibleBetAmountRange.Right / hand.BBAmount).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleCallRangeInMLeft:
                                    if ((actionInHand.AmountToCall / hand.M).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleCallRangeInMRight:
                                    if ((actionInHand.AmountToCall / hand.M).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleRaiseRangeInMLeft:
                                    if ((actionInHand.PossibleRaiseAmountRange.Right / hand.M).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleRaiseRangeInMRight:
                                    if ((actionInHand.PossibleRaiseAmountRange.Left / hand.M).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleBetAmountInMLeft:
                                    if ((actionInHand.PossibleBetAmountRange.Right /
                                            hand.M).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleCallRangeToPotLeft:
                                    if ((actionInHand.AmountToCall / actionInHand.PotBeforeAction).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleCallRangeToPotRight:
                                    if ((actionInHand.AmountToCall / actionInHand.PotBeforeAction).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleRaiseRangeToPotLeft:
                                    if ((actionInHand.PossibleRaiseAmountRange.Right / actionInHand.PotBeforeAction).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleRaiseRangeToPotRight:
                                    if ((actionInHand.PossibleRaiseAmountRange.Left / actionInHand.PotBeforeAction).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleBetAmountToPotLeft:
                                    if ((actionInHand.PossibleBetAmountRange.Right / actionInHand.PotBeforeAction).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleCallRangeToInitialPotLeft:
                                    if ((actionInHand.AmountToCall / actionInHand.InitialPotOnStreet).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleCallRangeToInitialPotRight:
                                    if ((actionInHand.AmountToCall / actionInHand.InitialPotOnStreet).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleRaiseRangeToInitialPotLeft:
                                    if ((actionInHand.PossibleRaiseAmountRange.Right / actionInHand.InitialPotOnStreet).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleRaiseRangeToInitialPotRight:
                                    if ((actionInHand.PossibleRaiseAmountRange.Left / actionInHand.InitialPotOnStreet).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleBetAmountToInitialPotLeft:
                                    if ((actionInHand.PossibleBetAmountRange.Right / actionInHand.InitialPotOnStreet).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleCallRangeToPrevActionLeft:
                                    // With no previous non-fold action the ratio cannot be formed,
                                    // so both bounds of every previous-action ratio fail.
                                    if (actionInHand.PreviousNonFoldAction == null ||
                                        (actionInHand.AmountToCall / actionInHand.PreviousNonFoldAction.AmountEff).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleCallRangeToPrevActionRight:
                                    if (actionInHand.PreviousNonFoldAction == null ||
                                        (actionInHand.AmountToCall / actionInHand.PreviousNonFoldAction.AmountEff).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleRaiseRangeToPrevActionLeft:
                                    if (actionInHand.PreviousNonFoldAction == null ||
                                        (actionInHand.PossibleRaiseAmountRange.Right / actionInHand.PreviousNonFoldAction.AmountEff).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleRaiseRangeToPrevActionRight:
                                    if (actionInHand.PreviousNonFoldAction == null ||
                                        (actionInHand.PossibleRaiseAmountRange.Left / actionInHand.PreviousNonFoldAction.AmountEff).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleBetAmountToPrevActionLeft:
                                    if (actionInHand.PreviousNonFoldAction == null ||
                                        (actionInHand.PossibleBetAmountRange.Right / actionInHand.PreviousNonFoldAction.AmountEff).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleCallRangeToEffStacksizeLeft:
                                    if ((actionInHand.AmountToCall / actionInHand.EffStacksize).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleCallRangeToEffStacksizeRight:
                                    if ((actionInHand.AmountToCall / actionInHand.EffStacksize).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleRaiseRangeToEffStacksizeLeft:
                                    if ((actionInHand.PossibleRaiseAmountRange.Right / actionInHand.EffStacksize).RoundDeviation() < actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.PossibleRaiseRangeToEffStacksizeRight:
                                    if ((actionInHand.PossibleRaiseAmountRange.Left / actionInHand.EffStacksize).RoundDeviation() > actionPar.Value)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsCallAllinPossible:
                                    if (!actionInHand.IsCallAllinPossible)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsCallNotAllinPossible:
                                    if (!actionInHand.IsCallNotAllinPossible)
                                        checkHits = false;
                                    break;
                                case ActionParameters.IsRaiseNotAllinPossible:
                                    if (!actionInHand.IsRaiseNotAllinPossible)
                                        checkHits = false;
                                    break;
                            }

                            // Leaves the parameter loop at the first failed condition.
                            if (!checkHits) break;
                        }
                        
                        // Stat ranges are checked only when the action has passed so far and a
                        // stats source is present. Either the actor must hit the ranges or, with
                        // IsStatRangesAppliedToLeftVillains, at least one villain still in the
                        // hand must hit them.
                        if (checkHits && actionInFilter.StatRanges.Count > 0 && actionStatRanges != null &&
                            (!actionInFilter.IsStatRangesAppliedToLeftVillains
                                ? !actionStatRanges.Hits(actionInHand.Nickname, actionInFilter.StatRanges, hand.Room,
                                    hand.GameTypeOption, null)
                                : !actionInHand.VillainsLeftInHand.Any(x => actionStatRanges.Hits(x, actionInFilter.StatRanges, hand.Room, hand.GameTypeOption, null)))
                            )

                            checkHits = false;

                        // A failed action ends this sequence, and the next stored sequence is
                        // tried.
                        if (!checkHits) break;

                        // A binding is recorded only when the nickname is not yet bound, and it is
                        // recorded even when PlayerId is 0. localNicknameIds is non-null here
                        // because the same UsesPlayersIds branch above created it.
                        if ((filter.UsesPlayersIds) && checkHits &&
                            (!nicknameIds.Union(localNicknameIds).Any(x => x.Nickname == actionInHand.Nickname)))
                            localNicknameIds.Add(new IdNickname
                            {
                                Id = actionInFilter.PlayerId,
                                Nickname = actionInHand.Nickname
                            });
                    }

                    // Every action of the row matched this sequence, so its bindings are committed
                    // for later streets and the search stops.
                    if (checkHits)
                    {
                        if (localNicknameIds != null)
                            nicknameIds.AddRange(localNicknameIds);
                        return true;
                    }
                }
            }
            // No row matched any of its stored sequences.
            return false;
        }

        /// <summary>
        /// Returns false at the first option that fails, and true when all pass or none are set.
        /// Left options are inclusive lower bounds and Right options inclusive upper bounds; flag
        /// options reject the hand when the flag is not set. The parameter shadows the hand field,
        /// and both callers pass that field.
        /// </summary>
        private bool CheckHandOptions(Hand hand, Dictionary<HandOptionParameters, double> handOptions)
        {
            foreach (var handOption in handOptions)
            {
                switch (handOption.Key)
                {
                    case HandOptionParameters.BBRight:
                        if (hand.BBAmount > handOption.Value)
                            return false;
                        break;
                    case HandOptionParameters.BBLeft:
                        if (hand.BBAmount < handOption.Value)
                            return false;
                        break;
                    // Reads the hero seat fields rather than the hand, so these options follow
                    // whatever those flags hold when the check runs.
                    case HandOptionParameters.HeroOnBb:
                        if (!IsHeroOnBB)
                            return false;
                        break;
                    case HandOptionParameters.HeroOnSB:
                        if (!IsHeroOnSB)
                            return false;
                        break;
                    case HandOptionParameters.HeroOnSBOrBB:
                        if (!IsHeroOnSBorBB)
                            return false;
                        break;
                    case HandOptionParameters.ChipsumLeft:
                        if (hand.Chipsum < handOption.Value)
                            return false;
                        break;
                    case HandOptionParameters.ChipsumRight:
                        if (hand.Chipsum > handOption.Value)
                            return false;
                        break;
                    case HandOptionParameters.PlayersInHandLeft:
                        if (hand.ActivePlayersCount < handOption.Value)
                            return false;
                        break;
                    case HandOptionParameters.PlayersInHandRight:
                        if (hand.ActivePlayersCount > handOption.Value)
                            return false;
                        break;
                    case HandOptionParameters.IsZoom:
                        if (!hand.IsZoom)
                            return false;
                        break;

                    case HandOptionParameters.AnteLeft:
                        if (hand.Ante < handOption.Value)
                            return false;
                        break;

                    case HandOptionParameters.AnteRight:
                        if (hand.Ante > handOption.Value)
                            return false;
                        break;
                    case HandOptionParameters.FishOnBB:
                        if (!hand.IsFishOnBb)
                            return false;
                        break;
                    case HandOptionParameters.FishOnSB:
                        if (!hand.IsFishOnSb)
                            return false;
                        break;
                    // Needs a fish on at least one blind, whereas RegsOnBlinds below needs neither
                    // blind to be a fish.
                    case HandOptionParameters.FishOnSBorBB:
                        if (!hand.IsFishOnSb && !hand.IsFishOnBb)
                            return false;
                        break;
                    case HandOptionParameters.RegsOnBlinds:
                        if (hand.IsFishOnSb || hand.IsFishOnBb)
                            return false;
                        break;
                    case HandOptionParameters.SomebodyPostedBlindsOutOfQueue:
                        if (!hand.SomebodyPostedBbOutOfQueue)
                            return false;
                        break;

                    // Applies only outside tournaments, so a tournament hand passes whatever its
                    // big blind.
                    case HandOptionParameters.BBHiddenRight:
                        if (hand.BBAmount > handOption.Value && !hand.IsTourney)
                            return false;
                        break;
                    // Applies only to tournaments whose buy-in is not almost zero; all other hands
                    // pass.
                    case HandOptionParameters.BuyInHiddenRight:
                        if ((hand.IsTourney) && !hand.TournamentInfo.BuyIn.IsAlmostZero() &&
                            (hand.TournamentInfo.BuyIn > handOption.Value))
                            return false;
                        break;
                }

            }

            return true;
        }

        /// <summary>
        /// A player-id binding used only inside CheckActions. Because it is a struct, its default
        /// value, with a null nickname and a zero id, serves as the not-found result of lookups.
        /// </summary>
        private struct IdNickname
        {
            public string Nickname;
            public int Id;
        }
    }
}
