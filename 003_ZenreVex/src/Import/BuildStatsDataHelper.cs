/*
 * Builds per-player statistics for one poker hand by running filter groups and filters through a
 * HandAnalyzer. GetBuildStatsHandData first checks every filter group and records, per nickname,
 * the short ids of the groups that hit. It then checks each filter and stores a CheckFilterData
 * for each player the analyzer returns, joining the hit or opportunity, the matching groups, the
 * next actions, the profit in big blinds and the bet-sizing matches. Player records are shared
 * through BuildStatsHandData.GetOrCreate, so each nickname and room pair gets one record. Any
 * exception is logged with the hand history, and null is returned.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
    /// <summary>
    /// Holds the results for one hand; Hand and PlayerDatas must both be set before GetOrCreate is
    /// called, because it reads Hand.GameType and adds to PlayerDatas.
    /// </summary>
    public class BuildStatsHandData
    {
        public List<PlayerCheckData> PlayerDatas;
        public Hand Hand;

        /// <summary>
        /// Searches the list linearly by nickname and room, so repeated calls for the same player
        /// return the same record; a new record takes the hand's game type and starts with an empty
        /// filter dictionary.
        /// </summary>
        public PlayerCheckData GetOrCreate(string nickname, Poker.Rooms room)
        {
            PlayerCheckData ret = PlayerDatas.FirstOrDefault(x => x.Player.Nickname == nickname && x.Player.Room == room);

            if (ret == null)
            {
                ret = new PlayerCheckData { Player = new Poker.NicknameRoom { Nickname = nickname, Room = room }, GameType = Hand.GameType, FilterDatas = new Dictionary<int, CheckFilterData>() };
                PlayerDatas.Add(ret);
            }

            return ret;
        }
    }

    /// <summary>
    /// ShortId is the value matched against a filter's FilterGroupsShortIds and BoardGroupsShortIds
    /// when group hits are intersected.
    /// </summary>
    public class FilterGroupProxy
    {
        public Model.FilterGroup FilterGroup;
        public ushort ShortId;
        public ObjectReference<FilterCheckProxy> FilterCheckProxy;
    }

    /// <summary>
    /// FilterDatas is keyed by the filter's BaseFilter.Id; AmountWon is set to the raw amount won
    /// in the hand, not to big blinds.
    /// </summary>
    public class PlayerCheckData
    {
        public Poker.NicknameRoom Player;
        public Poker.GameType GameType;
        public double AmountWon;

        public Dictionary<int, CheckFilterData> FilterDatas;

        /// <summary>
        /// Dictionary.Add throws when the same filter id is added twice for one player; inside
        /// GetBuildStatsHandData that exception is caught, logged and turns the whole result into
        /// null.
        /// </summary>
        public void Add(int filterId, CheckFilterData data)
        {
            FilterDatas.Add(filterId, data);
        }
    }

    public class BuildStatsDataHelper
    {
        IRegHelper _regHelper;

        FilterCheckProxyProvider _filterCheckProxyProvider;

        public BuildStatsHandData GetBuildStatsHandData(Hand hand, IEnumerable<FilterGroupProxy> filterGroups, IEnumerable<FilterCheckProxy> filters)
        {
            try
            {
                BuildStatsHandData buildStatsHandData = new BuildStatsHandData { Hand = hand, PlayerDatas = new List<PlayerCheckData>() };
                HandAnalyzer analyzer = new HandAnalyzer(hand, null);

                // Filled before any filter is checked, so the intersections below can see every
                // group the player hit.
                Dictionary<string, List<ushort>> groupsForPlayers = new Dictionary<string, List<ushort>>();

                // When filterGroups is null this map stays empty, and the group lists built below
                // may be null rather than empty.
                if (filterGroups != null)
                {
                    foreach (FilterGroupProxy fg in filterGroups)
                    {
                        Dictionary<string, HitCaseOpp> groupCheckTemp = analyzer.CheckFilter(fg.FilterCheckProxy.Value);

                        if (groupCheckTemp != null)
                        {
                            // Only entries whose Case is true count as group hits; players with
                            // just an opportunity are left out.
                            foreach (KeyValuePair<string, HitCaseOpp> kv in groupCheckTemp.Where(kv => kv.Value.Case))
                                groupsForPlayers.AddOrAddToList(kv.Key, fg.ShortId);
                        }
                    }
                }

                // filters is not null-checked, so a null value reaches the catch block, which logs
                // it and returns null.
                foreach (FilterCheckProxy filterProxy in filters)
                {
                    Dictionary<string, CheckFilterResult> checkResultExtra = analyzer.CheckFilterExtraData(filterProxy);
                    if (checkResultExtra != null)
                    {
                        foreach (KeyValuePair<string, CheckFilterResult> playerCheckData in checkResultExtra)
                        {
                            string playerNickname = playerCheckData.Key;
                            HitCaseOpp hitCase = playerCheckData.Value.HitCaseOpp;
                            ActionInHand hitedAction = playerCheckData.Value.HitedAction;

                            // For example, if a player hit groups 3, 7 and 9 and the filter uses
                            // groups 7, 9 and 12, hitedGroups is 7 and 9. The null-conditional
                            // operator leaves the list null when no entry is found.
                            List<ushort> hitedGroups = groupsForPlayers.GetValue(playerNickname)?.Intersect(filterProxy.FilterGroupsShortIds).ToList();
                            List<ushort> hitedBoardGroups = groupsForPlayers.GetValue(playerNickname)?.Intersect(filterProxy.BoardGroupsShortIds).ToList();

                            PlayerCheckData checkData = buildStatsHandData.GetOrCreate(playerNickname, hand.Room);

                            // playerInHand is dereferenced for the profit values below, so every
                            // nickname the analyzer returns must resolve to a player of this hand.
                            PlayerInHand playerInHand = hand.GetPlayer(playerNickname);

                            int filterId = filterProxy.BaseFilter.Id;
                            // IsVsHero needs the hit action to belong to someone other than the
                            // configured hero, and either the previous non-fold action was the
                            // hero's or only the user is left as opponent. ActionProfit adds the
                            // hit action's investment back to the amount won. For example, 10 won
                            // with 4 invested and a big blind of 2 gives 7. AmountWon alone gives
                            // 5.
                            CheckFilterData fd = new CheckFilterData
                            {
                                HitCaseOpp = hitCase,
                                HitedGroups = hitedGroups,
                                IsPreflopFilter = filterProxy.LastActionStreet == Poker.Streets.Preflop,
                                HitedBoardGroups = hitedBoardGroups,
                                NextHerosActionType = hitedAction?.NextPlayersAction?.Type,
                                NextVillainsActionType = hitedAction?.NextVpipedVillainsAction?.Type,
                                NextHerosAction = hitedAction?.NextPlayersAction,
                                NextVillainsAction = hitedAction?.NextVpipedVillainsAction,
                                IsVsHero = hitedAction != null &&
                                           (hitedAction.Nickname != hand.HeroPlayerByConfig?.Nickname &&
                                            ((hitedAction.PreviousNonFoldAction != null &&
                                              hitedAction.PreviousNonFoldAction.Nickname == hand.HeroPlayerByConfig?.Nickname)
                                             || hitedAction.DoesOnlyUserLeftAsOpponent)),
                                HitedActionType = hitedAction != null ? hitedAction.Type : Poker.ActionTypes.None,
                                HitedAction = hitedAction,
                                Hand = hand,
                                PlayerInHand = hand.GetPlayer(playerNickname),
                                ActionProfit = hitedAction != null && hitedAction.Type != Poker.ActionTypes.None ? (playerInHand.AmountWonInHand + hitedAction.InvestmentInHand) / hand.BBAmount : 0,
                                AmountWon = playerInHand.AmountWonInHand / hand.BBAmount,
                                LastHerosActionTypeInFilter = filterProxy.LastHerosActionTypeInFilter,
                                Filter = filterProxy.BaseFilter,
                                BetSizingData = filterProxy.LastHerosActionTypeInFilter.HasValue ? GetBetSizingCheckData(filterProxy.LastHerosActionTypeInFilter.Value, hitedAction, playerInHand,
                                    filterProxy.BetSizingOptions, hand) : new List<BetSizingCheckData>()
                            };
                            checkData.Add(filterId, fd);
                        }
                    }
                }

                // Runs after the filters, so a player whose record no filter created still gets
                // one. It writes the raw amount, while CheckFilterData.AmountWon holds big blinds.
                hand.Players.ForEach(p => buildStatsHandData.GetOrCreate(p.Nickname, hand.Room).AmountWon = p.AmountWonInHand);


                return buildStatsHandData;
            }
            catch (Exception e)
            {
                // The hand history text is added to the log entry so that the failing hand can be
                // found.
                LogSessions.Import.LogExceptionUnique("in BuildStatsHelper.HandleHand \n " + hand.HH, e);
            }

            return null;
        }

        /// <summary>
        /// Looks only at options whose hand stage matches the street of the hit action and whose
        /// action type matches the filter's. A hit is stored as a case and an opportunity. A miss
        /// that was still possible is stored as an opportunity only. Otherwise the option is left
        /// out. A null action or a null option list gives an empty list.
        /// </summary>
        private List<BetSizingCheckData> GetBetSizingCheckData(Poker.ActionTypes actionTypeInFilter, ActionInHand actionInFilter, PlayerInHand playerInHand,
            List<BetSizingOption> betSizingOptions, Hand hand)
        {
            List<BetSizingCheckData> ret = new List<BetSizingCheckData>();

            if (actionInFilter == null)
                return ret;

            var handStage = actionInFilter.Street.ToHandStage();

            if (betSizingOptions != null)
            {
                foreach (BetSizingOption betSizingOption in betSizingOptions.Where(x => x.HandStage == handStage && x.ActionType == actionTypeInFilter))
                {
                    bool hit = BetSizingHelper.ActionHitCase(actionInFilter, betSizingOption, playerInHand);

                    if (hit)
                    {
                        ret.Add(new BetSizingCheckData(betSizingOption.IdShort, true, true, betSizingOption));
                    }
                    else if (BetSizingHelper.ActionHitOpp(actionInFilter, betSizingOption, playerInHand, hand))
                    {
                        ret.Add(new BetSizingCheckData(betSizingOption.IdShort, false, true, betSizingOption));
                    }
                }
            }

            return ret;
        }

        public void SaveCheckData(Dictionary<Poker.NicknameRoom, PlayerCheckData> playersCheckDataBuf)
        {
        }
    }


}
