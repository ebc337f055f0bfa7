/*
 * Accumulates counters for one statistic (cases out of opportunities) together with optional
 * breakdowns: preflop and postflop hand diagrams, per-board-group counts, follow-up action counts,
 * bet-sizing counts and short date buckets. Update folds one checked hand into these. AddData
 * merges another instance into this one, and IncrementExpressionsVariables adds only the integer
 * counters. The breakdown containers stay null until a lazy getter creates them on first write, so
 * every reader and merger here treats null as empty. Alongside the counters it keeps a running
 * mean and population standard deviation of per-case action profit, which both Update and AddData
 * maintain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClientServerCommon.Helpers;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// The protobuf member numbers identify each field in stored data. Changing or reusing a number
    /// breaks existing serialized instances, and AmountWon carries 17 even though it sits before
    /// 14.
    /// </summary>
    [ProtoContract]
    public class StatData
    {
        /// <summary>
        /// Returned by GetPeriodicalStatData. Days is the sum of each bucket's span, and
        /// LatestDateMask ends up as the smallest non-zero bucket StartDate seen.
        /// </summary>
        public struct StatDatePreiodicalResult
        {
            public int Days;
            public int Cases;
            public int Opps;
            public UInt16 LatestDateMask;
        }

        /// <summary>
        /// Cases and Opportunities are the numerator and denominator of the main percentage
        /// (StatValue, StatValueDouble). In Update both are incremented last, so earlier steps
        /// still see the count from before the current hand.
        /// </summary>
        [ProtoMember(1)]
        public Int32 Cases;
        [ProtoMember(2)]
        public Int32 Opportunities;
        [ProtoMember(3)]
        public PreflopDiagramDataMemoryLight PreflopDiagramData;
        [ProtoMember(4)]
        public PostflopDiagramDataMemoryLight PostflopDiagramData;

        /// <summary>
        /// Incremented in Update only for hands flagged IsVsHero that have a hit action.
        /// </summary>
        [ProtoMember(5)]
        public Int32 VsHeroCases;
        [ProtoMember(6)]
        public Int32 VsHeroOpps;

        /// <summary>
        /// Date buckets. AddData merges them by exact StartDate, and Update finds them by date
        /// range.
        /// </summary>
        [ProtoMember(7)]
        public List<StatDataPeriodical> StatDatasByPreriod;

        /// <summary>
        /// AddData and Update both look entries up by BoardGroupId before adding one, so each group
        /// appears once as long as incoming lists have no duplicates.
        /// </summary>
        [ProtoMember(8)]
        public List<BoardGroupStatData> BoardStatDatas;

        [ProtoMember(9)]
        public NextActionStatDataSet NextActionsStatDatas;

        /// <summary>
        /// These three show-down counters change in Update only for cases, so WonHandStatValue and
        /// WentToSdStatValue use Cases as their denominator.
        /// </summary>
        [ProtoMember(10)]
        public Int32 WonHandCases;
        [ProtoMember(11)]
        public Int32 WentToSdCases;
        [ProtoMember(12)]
        public Int32 WonHandAtSdCases;

        [ProtoMember(13)]
        public BetSizingDataSet BetSizingDataSet;

		/// <summary>
		/// Plain backing field. In Update it grows by each case's AmountWon, even when there is no
		/// hit action.
		/// </summary>
		private float _amountWon;
		[ProtoMember(17)]
		public float AmountWon
		{
			get
			{
				return _amountWon;
			}
			set
			{
				_amountWon = value;
			}
		}

        /// <summary>
        /// Sum of ActionProfit over cases that have a hit action. This is separate from the mean
        /// below, which skips NoAction cases.
        /// </summary>
        [ProtoMember(14)]
        public float ActionProfit;

        [ProtoMember(15)]
        public float ActionProfitAverage;

        /// <summary>
        /// Population standard deviation (square root of the variance) of per-case action profit,
        /// kept consistent with ActionProfitAverage by the two GetDispersion overloads.
        /// </summary>
        [ProtoMember(16)]
        public float ActionProfitDispersion;

        /// <summary>
        /// Merges another instance into this one and returns this. Sums are added. Mean and spread
        /// are combined using both case counts. For each breakdown, if this instance has none it
        /// takes a Clone of the other's object, otherwise it merges entry by entry.
        /// </summary>
        public StatData AddData(StatData statData)
        {
            if (statData.Cases + Cases > 0) // no case yet: no average to combine
            {
			// The weighted mean must be computed before Cases is updated further down and before
			// ActionProfitAverage is overwritten, because GetDispersion needs both old means and
			// both old counts. Example: 2 cases with mean 1 and 2 cases with mean 3 give (3*2 +
			// 1*2) / 4 = 2.
			float average = (statData.ActionProfitAverage * statData.Cases + ActionProfitAverage * Cases) / (statData.Cases + Cases);
            ActionProfitDispersion = GetDispersion(ActionProfitDispersion, ActionProfitAverage, Cases, statData.ActionProfitDispersion, statData.ActionProfitAverage, statData.Cases, average);
            ActionProfitAverage = average;
            }
            ActionProfit += statData.ActionProfit;

            AmountWon += statData.AmountWon;

            Cases += statData.Cases;
            Opportunities += statData.Opportunities;

            VsHeroCases += statData.VsHeroCases;
            VsHeroOpps += statData.VsHeroOpps;

            if (statData.NextActionsStatDatas != null)
            {
                if (NextActionsStatDatas == null)
                    NextActionsStatDatas = statData.NextActionsStatDatas.Clone();
                else
                    NextActionsStatDatas.AddData(statData.NextActionsStatDatas);
            }

            if (statData.BoardStatDatas != null)
            {
                if (BoardStatDatas == null)
                    BoardStatDatas = statData.BoardStatDatas.Select(x => x.Clone()).ToList();
                else
                {
                    // Board groups are matched by BoardGroupId. This is a linear search per
                    // incoming group. A matched entry is merged, and an unmatched one is cloned
                    // and appended.
                    foreach (BoardGroupStatData otherBoardStatData in statData.BoardStatDatas)
                    {
                        var boardStatData = BoardStatDatas.FirstOrDefault(x => x.BoardGroupId == otherBoardStatData.BoardGroupId);
                        if (boardStatData != null)
                            boardStatData.AddData(otherBoardStatData);
                        else
                            BoardStatDatas.Add(otherBoardStatData.Clone());
                    }
                }
            }

            WonHandCases += statData.WonHandCases;
            WentToSdCases += statData.WentToSdCases;
            WonHandAtSdCases += statData.WonHandAtSdCases;

            if (statData.BetSizingDataSet != null)
            {
                if(BetSizingDataSet == null)
                    BetSizingDataSet = statData.BetSizingDataSet.Clone();
                else
                    BetSizingDataSet.AddData(statData.BetSizingDataSet);
            }  
              
            if (statData.PreflopDiagramData != null)
            {
                if (PreflopDiagramData == null)
                    PreflopDiagramData = statData.PreflopDiagramData.Clone();
                else
                    PreflopDiagramData.AddData(statData.PreflopDiagramData);
            }

            if (statData.PostflopDiagramData != null)
            {
                if (PostflopDiagramData == null)
                    PostflopDiagramData = statData.PostflopDiagramData.Clone();
                else
                    PostflopDiagramData.AddData(statData.PostflopDiagramData);
            }

            if (statData.StatDatasByPreriod != null)
            {
                if (StatDatasByPreriod == null)
                    StatDatasByPreriod = statData.StatDatasByPreriod.Select(x => x.Clone()).ToList();
                else
                {
                    // Buckets match only when their StartDate is identical. Overlapping buckets
                    // with different starts are kept as separate entries.
                    foreach (StatDataPeriodical otherStatDataByPeriod in statData.StatDatasByPreriod)
                    {
                        var statDataByPeriod = StatDatasByPreriod.FirstOrDefault(x => x.StartDate == otherStatDataByPeriod.StartDate);
                        if (statDataByPeriod != null)
                            statDataByPeriod.AddData(otherStatDataByPeriod);
                        else
                            StatDatasByPreriod.Add(otherStatDataByPeriod.Clone());
                    }
                }                    
            }
           

            return this;
        }

        /// <summary>
        /// Increase just variables, mentioned in GetVariables
        /// </summary>
        public StatData IncrementExpressionsVariables(StatData statData)
        {
            Cases += statData.Cases;
            Opportunities += statData.Opportunities;
            VsHeroCases += statData.VsHeroCases;
            VsHeroOpps += statData.VsHeroOpps;
            WonHandCases += statData.WonHandCases;
            WentToSdCases += statData.WentToSdCases;
            WonHandAtSdCases += statData.WonHandAtSdCases;

            return this;
        }

        // create insert or updates analysis
        public StatData Update(CheckFilterData checkData, bool insert = true)
        {
            if (!checkData.HitCaseOpp.Opp)
                return this;

            if (checkData.HitCaseOpp.Case)
                AmountWon += (float)checkData.AmountWon;

            if (checkData.HitedAction != null)
            {
                if (checkData.HitCaseOpp.Case)
                {
                    ActionProfit += (float)checkData.ActionProfit;

                    if (checkData.HitedAction.Type != ActionTypes.NoAction)
                    {
                        // Cases still holds the count before this hand. At zero, the mean is
                        // seeded from the accumulated ActionProfit and the spread restarts at 0.
                        if ((Cases) == 0)
                        {
                            ActionProfitAverage = ActionProfit;
                            ActionProfitDispersion = 0; // can average be equal to 0 here?
                        }
                        else
                        {
                            // Incremental update using the pre-hand count, which also writes the
                            // new mean through the out parameter. Example: count 1, mean 2, spread
                            // 0, new value 4 gives mean 3 and spread sqrt((1*(0+1) + 1) / 2) = 1,
                            // the deviation of {2, 4}.
                            ActionProfitDispersion = GetDispersion(ActionProfitDispersion, Cases, checkData.ActionProfit, ActionProfitAverage, out ActionProfitAverage);
                        }
                    }
                }

                // hands for preflop
                if (checkData.IsPreflopFilter && checkData.PlayerInHand.IsCardsKnown && checkData.HitedActionType != ActionTypes.NoAction)
                {
                    // The hand is drawn for a case. It is also drawn for a non-case when the
                    // hero's last action in the filter differs from the hit action and the filter
                    // asks for a second diagram.
                    if (checkData.HitCaseOpp.Case ||
                        (checkData.LastHerosActionTypeInFilter.HasValue &&
                         checkData.LastHerosActionTypeInFilter != checkData.HitedActionType &&
                         checkData.Filter.BuildSecondDiagram))
                    {
                        // Bet-sizing entries qualify when they are cases or when their option is
                        // NoAction or Call. The query is deferred, so it runs again for Any and
                        // for the loop.
                        IEnumerable<int> preflopBetSizingIds =
                            checkData.BetSizingData.Where(x => x.Case || x.BetSizingOption.ActionType == ActionTypes.NoAction || x.BetSizingOption.ActionType == ActionTypes.Call).Select(x => x.Id);

                        // Adds the pocket cards once per bet-sizing id, with the hand's database
                        // id, its date hash, the vs-hero flag, whether the hit action was a raise,
                        // and the profit.
                        Action<int> addPreflopHand = id =>
                        {
                            GetPreflopDiagramData().AddHand(checkData.PlayerInHand.PocketCards, checkData.Hand.IdInDatabase,
                                insert, checkData.IsVsHero, checkData.Hand.DatePlayed.ToDateHash(),
                                checkData.HitedActionType == ActionTypes.Raise, id, checkData.ActionProfit);
                        };

                        // With no qualifying bet-sizing entry, the hand is still recorded once,
                        // under id 0.
                        if (preflopBetSizingIds.Any())
                        {
                            foreach (int id in preflopBetSizingIds)
                                addPreflopHand(id);
                        }
                        else
                            addPreflopHand(0);
                    }
                }

                // raise/call analysis for preflop
                if (checkData.IsPreflopFilter)
                {
                    // The raise counter only sees spots where raising was possible or actually
                    // done, so its ratio excludes spots with no raise option. The call counter
                    // below sees every preflop hit action.
                    if (checkData.HitedAction.IsRaisePossible || checkData.HitedAction.Type == ActionTypes.Raise)
                        GetPreflopDiagramData().IncrementRaiseStat(checkData.HitedAction.Type == ActionTypes.Raise, true);

                    GetPreflopDiagramData().IncrementCallStat(checkData.HitedAction.Type == ActionTypes.Call, true);
                }

                // analysis for postflop
                if (!checkData.IsPreflopFilter)
                {
                    // Postflop hands are recorded only when group matches exist and the hit flag
                    // is set. Unlike preflop, only bet-sizing entries that are cases qualify, with
                    // 0 as the fallback id.
                    if (checkData.HitedGroups != null && checkData.HitCaseOpp.Hit)
                    {
                        IEnumerable<int> availableBetSizingIds =
                            checkData.BetSizingData.Where(x => x.Case).Select(x => x.Id);

                        Action<int> actionBetSizingId = id =>
                        {
                            GetPostflopDiagramData().AddHand(checkData.Hand.IdInDatabase, checkData.HitedGroups,
                                insert,
                                checkData.IsVsHero, checkData.HitedBoardGroups, checkData.Hand.DatePlayed.ToDateHash(), id,
                                checkData.ActionProfit);
                        };

                        if (availableBetSizingIds.Any())
                        {
                            foreach (int id in availableBetSizingIds)
                                actionBetSizingId(id);
                        }
                        else
                            actionBetSizingId(0);
                        
                    }
                }

                if (checkData.HitedBoardGroups != null)
                {
                    foreach (ushort hitedBoardGroup in checkData.HitedBoardGroups)
                    {
                        // One entry per hit board group, created on first use.
                        var boardStatData =
                            GetBoardStatDatas().GetOrCreate(
                                x => x.BoardGroupId == hitedBoardGroup, hitedBoardGroup);
                        // The early return guarantees an opportunity here, so Opportunites always
                        // grows by one, and Cases grows only for cases.
                        boardStatData.Cases += (checkData.HitCaseOpp.Case ? 1 : 0);
                        boardStatData.Opportunites += (checkData.HitCaseOpp.Opp ? 1 : 0);

                        var nextActionData = boardStatData.GetNextHerosActionsStatData();

                        if(checkData.HitCaseOpp.Case)
                            boardStatData.ActionProfit += checkData.ActionProfit;

                        // The hero's next action is counted once with the first flag true. Each
                        // analog action type is then counted with it false, and Raise is skipped
                        // when the next action had no raise option.
                        if (checkData.NextHerosActionType.HasValue && checkData.HitCaseOpp.Case)
                        {
                            nextActionData.Increment(checkData.NextHerosActionType.Value, true, true);
                            checkData.NextHerosActionType.Value.GetAnalogActionTypes().ForEach(x =>
                            {
                                if (x == ActionTypes.Raise)
                                {
                                    if (!checkData.NextHerosAction.IsRaisePossible)
                                        return;
                                }

                                nextActionData.Increment(x, false, true);

                            });
                        }
                                
                    }
                }

                #region occuranceCounts

                // if one action only, dont analyse
                if (checkData.HitCaseOpp.Case && checkData.HitedActionType != ActionTypes.NoAction)
                {
                    // Follow-up counts are split by the first Increment argument: true for the
                    // hero's next action, false for the villain's.
                    var nextActionData = GetNextActionStatDatas();
                    if (checkData.NextHerosActionType != null)
                    {
                        nextActionData.Increment(true, checkData.NextHerosActionType.Value, true, true);
                        checkData.NextHerosActionType.Value.GetAnalogActionTypes().ForEach(x =>
                        {
                            if (x == ActionTypes.Raise)
                            {
                                if (!checkData.NextHerosAction.IsRaisePossible)
                                    return;
                            }

                            nextActionData.Increment(true, x, false, true);
                        });
                    }
                    
                    if (checkData.NextVillainsActionType != null)
                    {
                        // After a hit bet or raise, a villain check or bet is recorded as Fold,
                        // with the first flag true. Call and Raise are recorded with it false.
                        if ((checkData.HitedAction.Type == ActionTypes.Raise || checkData.HitedAction.Type == ActionTypes.Bet) &&
                            (checkData.NextVillainsActionType == ActionTypes.Check || checkData.NextVillainsActionType == ActionTypes.Bet))
                        {
                            nextActionData.Increment(false, ActionTypes.Fold, true, true);

                            nextActionData.Increment(false, ActionTypes.Call, false, true);

                            nextActionData.Increment(false, ActionTypes.Raise, false, true);
                        }
                        else
                        {
                            // Any other villain action is counted with the first flag true, and
                            // its analog types with it false. As on the hero side, Raise is
                            // skipped when the villain could not raise.
                            nextActionData.Increment(false, checkData.NextVillainsActionType.Value, true, true);

                            checkData.NextVillainsActionType.Value.GetAnalogActionTypes().ForEach(x =>
                            {
                                if (x == ActionTypes.Raise)
                                {
                                    if (!checkData.NextVillainsAction.IsRaisePossible)
                                        return;
                                }

                                nextActionData.Increment(false, x, false, true);
                            });
                        }
                    }
                    else if (!(checkData.HitedAction.Type == ActionTypes.Call && checkData.HitedAction.IsAlmostAllin))
                    {
                        nextActionData.Increment(false, ActionTypes.Fold, true, true);
                        nextActionData.Increment(false, ActionTypes.Call, false, true);
                        
                        nextActionData.Increment(false, ActionTypes.Raise, false, true);
                    }
                }
                
                // Every bet-sizing entry is passed on, case or not, with its own case and
                // opportunity flags.
                if (checkData.BetSizingData.Count > 0)
                {
                    foreach (BetSizingCheckData item in checkData.BetSizingData)
                    {
                        GetOrCreateBetSizingDataSet().Increment(item.Id, item.Case, item.Opp, checkData.HitedActionType, checkData.NextHerosAction, checkData.ActionProfit);
                    }
                }
                #endregion

                if (checkData.IsVsHero)
                    AnalyseVsHeroStat(checkData.HitCaseOpp.Case, checkData.HitCaseOpp.Opp);
            }

			// Date buckets are kept only when a positive retention in days is given. This runs
			// whether or not there was a hit action.
			if (checkData.DaysToKeepExtraStat > 0)
                AddExtraPeriodicalStat(checkData.Hand.DatePlayed, checkData.DaysToKeepExtraStat, checkData.HitCaseOpp.Case, checkData.HitCaseOpp.Opp);

            // if case
            if (checkData.HitCaseOpp.Case)
            {
                // Show-down counters only move for cases, matching the Cases denominator used by
                // their StatValue properties.
                WonHandCases += (UInt16)(checkData.PlayerInHand.IsWinner ? 1 : 0);
                WentToSdCases += (UInt16)(checkData.PlayerInHand.WentToSd ? 1 : 0);
                WonHandAtSdCases += (UInt16)(checkData.PlayerInHand.IsWinner && checkData.PlayerInHand.WentToSd ? 1 : 0);
            }

            // analyze if case and opportunity
            AnalyzeOpportunityCases(checkData.HitCaseOpp.Case, checkData.HitCaseOpp.Opp);
            
            return this;
        }

        /// <summary>
        /// Welford-style step for the population standard deviation. The old sum of squares about
        /// the old mean, count*dispersion², is shifted to the new mean by adding count*shift². The
        /// new value's squared deviation is then added, the total is divided by count+1, and the
        /// square root is taken.
        /// </summary>
        private static float GetDispersion(double dispersion, int count, double value, double average, out float newAverage)
        {
            newAverage = (float)(1d / (count + 1d) * (average * count + value));
            double averageShift = newAverage - average;
            return (float)Math.Sqrt(1d / (count + 1d) * (count * (dispersion * dispersion + averageShift * averageShift) + Math.Pow(value - newAverage, 2d)));
        }

        /// <summary>
        /// Pooled population standard deviation of two groups. Each group's sum of squares is
        /// count*(dispersion² + mean²). Expanding the sum of (x - average)² gives that total minus
        /// 2*average*(sum of values) plus N*average². Callers must ensure the counts sum above
        /// zero. Example: two groups of 2 with means 1 and 3 and spread 0, overall average 2: (2 +
        /// 18 - 32 + 16) / 4 = 1.
        /// </summary>
        private static float GetDispersion(double dispersion1, double average1, int count1, double dispersion2, double average2, int count2, double average)
        {
            return (float)Math.Sqrt(1d / (count1 + count2) *
                (Math.Pow(dispersion1, 2d) * count1 + Math.Pow(average1, 2d) * count1 +
                 Math.Pow(dispersion2, 2d) * count2 + Math.Pow(average2, 2d) * count2 -
                 2d * average * (count1 * average1 + count2 * average2) +
                 (count1 + count2) * Math.Pow(average, 2d)));
        }

        /// <summary>
        /// Counts the hand into the date bucket whose range contains its date hash. If there is no
        /// such bucket, it starts one at that date, with EndDate advanced by IncrementDays(2) when
        /// retention is 7 days or less and IncrementDays(5) otherwise. Old buckets are pruned only
        /// when a new one is created.
        /// </summary>
        private void AddExtraPeriodicalStat(DateTime datePlayed, int daysToKeep, bool isCase, bool isOpp)
        {
            // sometimes cutted dates were displayed, removing those dates
            if ((DateTime.Now - datePlayed).TotalDays > daysToKeep)
                return;

            var dateMask = datePlayed.ToDateHash();

            StatDataPeriodical subStatData = GetStatDataPeriodical(dateMask);

            if (subStatData == null)
            {
                GetStatDatasByPeriod().Add(new StatDataPeriodical() { Cases = (UInt16)(isCase ? 1 : 0), Opps = (UInt16)(isOpp ? 1 : 0), StartDate = dateMask, EndDate = dateMask.IncrementDays((UInt16)(daysToKeep <= 7 ? 2 : 5)) });
                ClearPreriodicalStats(daysToKeep);
                return;
            }

            subStatData.Cases += (UInt16)(isCase ? 1 : 0);
            subStatData.Opps += (UInt16)(isOpp ? 1 : 0);
        }

        /// <summary>
        /// Drops buckets whose EndDate lies more than daysToKeep days before the current local
        /// time.
        /// </summary>
        private void ClearPreriodicalStats(int daysToKeep)
        {
            var now = DateTime.Now;
            GetStatDatasByPeriod().RemoveAll(x => (now - x.EndDate.ToDateTime()).TotalDays > daysToKeep);
        }

        /// <summary>
        /// Returns the first bucket whose StartDate to EndDate range contains the mask, or null.
        /// </summary>
        private StatDataPeriodical GetStatDataPeriodical(int datePlayedMask)
        {
            return GetStatDatasByPeriod().FirstOrDefault(x => datePlayedMask.IsInRange(x.StartDate, x.EndDate));
        }

        private void IdContainerIdFoundIteration(byte boardGroupId, int cases, int opportunities)
        {
            var boardStatData = GetBoardStatDatas().GetOrCreate(x => x.BoardGroupId == boardGroupId, boardGroupId);
            if (boardStatData.Opportunites + opportunities >= Int16.MaxValue)
                return;

            boardStatData.Cases += (UInt16)cases;
            boardStatData.Opportunites += (UInt16)opportunities;
        }

        private void AnalyzeOpportunityCases(bool isCase, bool isOpportunity)
        {
            Cases += isCase ? 1 : 0;
            Opportunities += isOpportunity ? 1 : 0;
        }

        private void AnalyseVsHeroStat(bool isCase, bool isOpp)
        {
            VsHeroCases += (UInt16)(isCase ? 1 : 0);
            VsHeroOpps += (UInt16)(isOpp ? 1 : 0);
        }

        /// <summary>
        /// Looks only at Cases and Opportunities. Vs-hero counters and breakdowns are not
        /// considered.
        /// </summary>
        public bool IsEmpty()
        {
            return Cases == 0 && Opportunities == 0;
        }

        /// <summary>
        /// True when each diagram is either absent or reports itself empty.
        /// </summary>
        public bool IsDiagramDataEmpty()
        {
            return (PreflopDiagramData == null || PreflopDiagramData.IsEmpty()) && (PostflopDiagramData == null || PostflopDiagramData.IsEmpty());
        }

        public IEnumerable<int> GetUngroupedHands()
        {
            return new List<int>();
        }

        /// <summary>
        /// Lazy creation lets Update write without null checks. The field stays null, which readers
        /// treat as empty, until something is recorded.
        /// </summary>
        public PreflopDiagramDataMemoryLight GetPreflopDiagramData()
        {
            if (PreflopDiagramData == null)
                PreflopDiagramData = new PreflopDiagramDataMemoryLight();

            return PreflopDiagramData;
        }

        public PostflopDiagramDataMemoryLight GetPostflopDiagramData()
        {
            if (PostflopDiagramData == null)
                PostflopDiagramData = new PostflopDiagramDataMemoryLight();

            return PostflopDiagramData;
        }

        /// <summary>
        /// Percentage of opportunities that were cases, for example 3 cases of 12 opportunities
        /// gives 25. Returns null when there are no opportunities.
        /// </summary>
        public double? StatValueDouble()
        {
            if (Opportunities > 0)
                return (double)Cases / Opportunities * 100;

            return null;
        }

        /// <summary>
        /// Recomputed on every access from the current counters.
        /// </summary>
        public StatValue StatValue => ZenreVex.DataView.StatValueHelper.GetStatValue(Cases, Opportunities);

        public StatValue WonHandStatValue => ZenreVex.DataView.StatValueHelper.GetStatValue(WonHandCases, Cases);

        public StatValue WentToSdStatValue => ZenreVex.DataView.StatValueHelper.GetStatValue(WentToSdCases, Cases);

        /// <summary>
        /// Won-at-show-down is taken relative to WentToSdCases, not to Cases.
        /// </summary>
        public StatValue WonAtSdStatValue => ZenreVex.DataView.StatValueHelper.GetStatValue(WonHandAtSdCases, WentToSdCases);

        public StatValue VsHeroStatValue => ZenreVex.DataView.StatValueHelper.GetStatValue(VsHeroCases, VsHeroOpps);

        public int AvailableHandsCount()
        {
            return 0;
        }

        /// <summary>
        /// Lazy getter used by the date-bucket helpers, so the list exists before anything is added
        /// to it.
        /// </summary>
        public List<StatDataPeriodical> GetStatDatasByPeriod()
        {
            if (StatDatasByPreriod == null)
                StatDatasByPreriod = new List<StatDataPeriodical>();

            return StatDatasByPreriod;
        }

        public List<BoardGroupStatData> GetBoardStatDatas()
        {
            if (BoardStatDatas == null)
                BoardStatDatas = new List<BoardGroupStatData>();

            return BoardStatDatas;
        }

        /// <summary>
        /// Lazy getter for the follow-up action counts that Update writes.
        /// </summary>
        public NextActionStatDataSet GetNextActionStatDatas()
        {
            if (NextActionsStatDatas == null)
                NextActionsStatDatas = new NextActionStatDataSet();

            return NextActionsStatDatas;
        }

        /// <summary>
        /// Sums cases and opportunities over all buckets. Each bucket adds its span in whole days,
        /// with the fraction dropped by the int cast. LatestDateMask starts at 0, takes the first
        /// StartDate, and is then replaced only by a smaller StartDate. Example: starts 20, 12, 15
        /// give 20, then 12, then stays 12.
        /// </summary>
        public StatDatePreiodicalResult GetPeriodicalStatData()
        {
            if (StatDatasByPreriod == null)
                return new StatDatePreiodicalResult();

            var retValue = new StatDatePreiodicalResult();
            foreach (var statDataPeriodical in StatDatasByPreriod)
            {
                retValue.Cases += statDataPeriodical.Cases;
                retValue.Opps += statDataPeriodical.Opps;

                retValue.Days += (int)(statDataPeriodical.EndDate.ToDateTime() - statDataPeriodical.StartDate.ToDateTime()).TotalDays;
                if (retValue.LatestDateMask <= statDataPeriodical.StartDate && retValue.LatestDateMask != 0)
                    continue;

                retValue.LatestDateMask = statDataPeriodical.StartDate;
            }

            return retValue;
        }

        /// <summary>
        /// Unlike GetBoardStatDatas, this neither creates the list nor an entry, and returns null
        /// when either is missing.
        /// </summary>
        public BoardGroupStatData GetBoardGroupStatData(int boardGroupId)
        {
            if (BoardStatDatas == null)
                return null;

            return BoardStatDatas.FirstOrDefault(x => x.BoardGroupId == boardGroupId);
        }

        /// <summary>
        /// Lazy getter used by the bet-sizing loop in Update.
        /// </summary>
        public BetSizingDataSet GetOrCreateBetSizingDataSet()
        {
            if (BetSizingDataSet == null)
                BetSizingDataSet = new BetSizingDataSet();

            return BetSizingDataSet;
        }

        /// <summary>
        /// Returns null when there is no postflop data or the filter selects no postflop groups.
        /// Otherwise it returns the data restricted to those groups, with StatData pointing back to
        /// this instance.
        /// </summary>
        public PostflopDiagramDataProxy GetPostlopDiagramDataProxy(Filter filter, Func<PostflopCellHandData, bool> handFilter = null, bool toSort = true)
        {
            if (PostflopDiagramData != null && filter.GetPostflopGroupsIds().Count > 0)
            {
                var retValue = PostflopDiagramData.GetDataForGroups(filter.GetPostflopGroupsIds(), handFilter, toSort);
                retValue.StatData = this;

                return retValue;
            }

            return null;
        }

    }
}
