/*
 * Accumulates one preflop diagram's statistics: raise and call case/opportunity counters, totals
 * of distinct hands by action, and a list of per-hand cell records, all serializable with
 * protobuf. Records arrive one at a time through AddHand or in bulk through AddData. The query
 * methods filter them, order them by negated DatePlayed and deduplicate by hand id to build hand
 * id lists, a diagram proxy, or action-profit tallies per range group or bet sizing. Only the
 * record list is guarded by mLock; the integer counters are changed outside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.Poker;
using JetBrains.Annotations;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class PreflopDiagramDataMemoryLight
    {
        [ProtoMember(1)]
        public int TotalHandsRaise;

        [ProtoMember(2)]
        public int TotalHandsCall;

        [ProtoMember(4)]
        public int RaiseCases;

        [ProtoMember(5)]
        public int RaiseOpps;

        [ProtoMember(6)]
        public int CallCases;

        [ProtoMember(7)]
        public int CallOpps;

        /// <summary>
        /// Protobuf tag numbers identify fields in stored data, so they must stay fixed even though
        /// they are out of order here.
        /// </summary>
        [ProtoMember(3)]
        public List<PreflopCellHandData> PreflopCellDatas;

        /// <summary>
        /// Guards PreflopCellDatas only; it has no ProtoMember, so it is never serialized.
        /// </summary>
        private readonly object mLock = new object();

        public StatValue RaiseStatValue => StatValueHelper.GetStatValue(RaiseCases, RaiseOpps);
        public StatValue CallStatValue => StatValueHelper.GetStatValue(CallCases, CallOpps);

        /// <summary>
        /// Sums every counter, then appends the other instance's records under this instance's
        /// lock; the other instance's lock is not taken. Unlike AddHand, this does not check for
        /// duplicates, and it returns this so calls can be chained.
        /// </summary>
        [NotNull]
        public PreflopDiagramDataMemoryLight AddData([NotNull] PreflopDiagramDataMemoryLight data)
        {
            RaiseCases += data.RaiseCases;
            RaiseOpps += data.RaiseOpps;
            CallCases += data.CallCases;
            CallOpps += data.CallOpps;

            TotalHandsRaise += data.TotalHandsRaise;

            TotalHandsCall += data.TotalHandsCall;

            lock (mLock)
            {
                if (data.PreflopCellDatas != null)
                {
                    if (PreflopCellDatas == null)
                    {
                        // ToList gives this instance its own list, so later appends here do not
                        // change the source's list.
                        PreflopCellDatas = data.PreflopCellDatas.ToList();
                    }
                    else
                    {
                        PreflopCellDatas.AddRange(data.PreflopCellDatas);
                    }
                }
            }

            return this;
        }

        [PublicAPI]
        public bool IsEmpty()
        {
            // Looks only at the hand totals; the raise and call case/opportunity counters are
            // ignored.
            return TotalHandsCall == 0 && TotalHandsRaise == 0;
        }

        /// <summary>
        /// A hand may hold several records that differ by betSizingId, but the same hand and sizing
        /// pair throws. The totals count each hand once, on its first record. For example, adding
        /// hand 7 with sizing 1 and then sizing 2 as raises leaves two records but TotalHandsRaise
        /// at 1.
        /// </summary>
        public void AddHand(PocketCards cards, int handId, bool insert, bool isVsHeroHand, int datePlayed,
            bool isRaise, int betSizingId, double actionProfit)
        {
            var cellNmb = (byte) cards.GetPreflopCellNmb();

            bool sameHandExists = false;

            lock (mLock)
            {
                if (PreflopCellDatas == null)
                {
                    PreflopCellDatas = new List<PreflopCellHandData>();
                }

                foreach (var d in PreflopCellDatas)
                {
                    if (d.HandId == handId && d.BetSizingId == betSizingId)
                    {
                        throw new InvalidOperationException("trying to add duplicate into preflop data:handId = " +
                                                            handId);
                    }

                    if (d.HandId == handId)
                    {
                        // This is set whatever the action of the earlier record, so a later record
                        // never moves the hand between the raise and call totals.
                        sameHandExists = true;
                    }
                }

                PreflopCellDatas.AddOrInsert(new PreflopCellHandData(
                    cellNmb, handId, isVsHeroHand, datePlayed, isRaise, betSizingId, actionProfit), insert);
            }

            // The totals are updated after the lock is released.
            if (!sameHandExists)
            {
                TotalHandsRaise += isRaise ? 1 : 0;
                TotalHandsCall += isRaise ? 0 : 1;
            }
        }


        /// <summary>
        /// Case and opportunity are independent flags, so either counter can rise alone.
        /// </summary>
        public void IncrementRaiseStat(bool hitCase, bool hitOpp)
        {
            if (hitCase)
            {
                RaiseCases++;
            }

            if (hitOpp)
            {
                RaiseOpps++;
            }
        }

        public void IncrementCallStat(bool hitCase, bool hitOpp)
        {
            if (hitOpp)
            {
                CallOpps++;
            }

            if (hitCase)
            {
                CallCases++;
            }
        }

        /// <summary>
        /// When no filter is given, every record is used. Distinct is not materialized, so it runs
        /// when the caller enumerates, after the lock is gone, but it works on the copy made by
        /// ToList. Each id appears once, at the position of its first record in sorted order.
        /// </summary>
        public IEnumerable<int> GetHandsIdsAll(bool? raisedAction)
        {
            if (PreflopCellDatas == null)
            {
                return new List<int>();
            }

            lock (mLock)
            {
                if (raisedAction.HasValue)
                {
                    return PreflopCellDatas
                        .Where(x => x.StoresRaisedHand == raisedAction)
                        .ToList()
                        .SortBy(x => -x.DatePlayed)
                        .Select(x => x.HandId).Distinct();
                }

                return PreflopCellDatas
                    .ToList()
                    .SortBy(x => -x.DatePlayed)
                    .Select(x => x.HandId).Distinct();
            }
        }

        /// <summary>
        /// Same as the unfiltered overload, but the result is materialized inside the lock.
        /// </summary>
        public IEnumerable<int> GetHandsIdsAll()
        {
            if (PreflopCellDatas == null)
            {
                return new List<int>();
            }

            lock (mLock)
            {
                return PreflopCellDatas
                    .ToList()
                    .SortBy(x => -x.DatePlayed)
                    .Select(x => x.HandId).Distinct().ToList();
            }
        }

        /// <summary>
        /// The filters are checked in priority order. vsHero overrides betSizingId, and betSizingId
        /// 0 means no sizing filter. The records are deduplicated by HandId, keeping the first
        /// record of each hand.
        /// </summary>
        public PreflopDiagramDataProxy GetDataProxy(bool vsHero = false, int betSizingId = 0, bool toSort = true,
            bool[] preflopRange = null)
        {
            var proxy = new PreflopDiagramDataProxy();

            if (PreflopCellDatas == null)
            {
                return proxy;
            }

            lock (mLock)
            {
                // Compares records by HandId alone, so two records of one hand with different
                // sizings count as duplicates.
                var comparer = new ComparerLamda<PreflopCellHandData>(x => x.HandId, x => x.HandId.GetHashCode(), true);

                IEnumerable<PreflopCellHandData> filteredData;

                if (vsHero)
                {
                    // Here Distinct runs before sorting, so which record of a hand survives
                    // depends on list order, not on DatePlayed.
                    filteredData = PreflopCellDatas
                        .Where(x => x.IsVsHero).ToList()
                        .Distinct(comparer).ToList()
                        .SortBy(x => -x.DatePlayed);
                }
                else if (betSizingId != 0)
                {
                    filteredData = toSort
                        ? PreflopCellDatas
                        .Where(x => x.BetSizingId == betSizingId).ToList()
                        .SortBy(x => -x.DatePlayed).Distinct(comparer)
                        : PreflopCellDatas
                        .Where(x => x.BetSizingId == betSizingId)
                        .Distinct(comparer);
                }
                else
                {
                    // Neither branch calls ToList. Both stay lazy over the live list and are
                    // enumerated below while the lock is still held.
                    filteredData = toSort
                        ? PreflopCellDatas
                        .SortBy(x => -x.DatePlayed).Distinct(comparer)
                        : PreflopCellDatas
                        .Distinct(comparer);
                }

                if (preflopRange == null)
                {
                    foreach (var data in filteredData)
                    {
                        proxy.AddHand(data.StoresRaisedHand, data.CellNmb, data.HandId);
                    }

                    return proxy;
                }

                // preflopRange is indexed by cell number and is applied after deduplication, so it
                // filters the surviving record of each hand.
                foreach (var data in filteredData.Where(x => preflopRange[(int) x.CellNmb]))
                {
                    proxy.AddHand(data.StoresRaisedHand, data.CellNmb, data.HandId);
                }
            }
  
            return proxy;
        }

        /// <summary>
        /// Each record counts toward every group whose range contains its cell, so groups may
        /// overlap. Groups with no matching records are missing from the result, and a null filter
        /// takes both actions. Records are not deduplicated by hand, so a hand with several sizing
        /// records is counted once per record.
        /// </summary>
        public Dictionary<PreflopRangeGroup, ActionProfitHandCount> GetActionProfitGroupData(
            List<PreflopRangeGroup> groups,
            bool? isRaiseFilter)
        {
            Dictionary<PreflopRangeGroup, ActionProfitHandCount> handCountDictionary =
                new Dictionary<PreflopRangeGroup, ActionProfitHandCount>();

            lock (mLock)
            {
                if (PreflopCellDatas != null)
                {
                    foreach (PreflopCellHandData dat in PreflopCellDatas
                        .Where(x => !isRaiseFilter.HasValue || x.StoresRaisedHand == isRaiseFilter.Value))
                    {
                        foreach (var group in groups)
                        {
                            if (!group.PreflopRange[dat.CellNmb])
                            {
                                continue;
                            }

                            ActionProfitHandCount storedStats;

                            if (handCountDictionary.TryGetValue(group, out storedStats))
                            {
                                storedStats.Increment(dat.ActionProfit);
                            }
                            else
                            {
                                // Increment returns the count object, so a new entry starts
                                // already holding this record's profit.
                                handCountDictionary.Add(group, new ActionProfitHandCount().Increment(dat.ActionProfit));
                            }
                        }
                    }
                }
            }

            return handCountDictionary;
        }

        public Dictionary<int, ActionProfitHandCount> GetBetSizingActionProfitData()
        {
            Dictionary<int, ActionProfitHandCount> handCountDictionary = new Dictionary<int, ActionProfitHandCount>();

            lock (mLock)
            {
                if (PreflopCellDatas != null)
                {
                    foreach (PreflopCellHandData dat in PreflopCellDatas)
                    {
                        // Sizing id 0 is skipped, which matches its use as "no sizing" in
                        // GetDataProxy.
                        if (dat.BetSizingId == 0)
                        {
                            continue;
                        }

                        ActionProfitHandCount storedStats;

                        if (handCountDictionary.TryGetValue(dat.BetSizingId, out storedStats))
                        {
                            storedStats.Increment(dat.ActionProfit);
                        }
                        else
                        {
                            handCountDictionary.Add(dat.BetSizingId, new ActionProfitHandCount().Increment(dat.ActionProfit));
                        }
                    }
                }
            }

            return handCountDictionary;
        }

        /// <summary>
        /// Merges this instance into an empty one. The counters are copied, and the record list
        /// becomes a new list through AddData's ToList branch.
        /// </summary>
        [PublicAPI]
        public PreflopDiagramDataMemoryLight Clone()
        {
            var data = new PreflopDiagramDataMemoryLight();
            data.AddData(this);

            return data;
        }
    }
}
