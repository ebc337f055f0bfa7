/*
 * Holds per-hand postflop cell records, one for each hit filter group, board group and bet sizing,
 * and serializes them through protobuf as HandsIds. AddHand expands one hand into records for
 * every hit group paired with every board group and rejects exact duplicates. AddData and Clone
 * copy or append whole record lists from another instance. GetDataForGroups walks the requested
 * long group ids in order and builds a diagram proxy in which each hand id lands in at most one
 * cell. Every member that touches HandsIds does so under one instance lock, and HandsIds stays
 * null until the first record arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Model;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class PostflopDiagramDataMemoryLight
    {
        [ProtoMember(1)]
        public List<PostflopCellHandData> HandsIds;

        /// <summary>
        /// Guards every read and write of HandsIds in this instance. It has no ProtoMember, so it
        /// is not part of the serialized form.
        /// </summary>
        private object lockObject = new object();

        #region public functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEmpty()
        {
            // A null list and an empty list both count as empty, because HandsIds is only created
            // when the first record is added.
            return HandsIds == null || HandsIds.Count == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddHand(int handId, List<ushort> listHitedGroups, bool insert, bool isVsHeroHand,
            List<ushort> hitedBoardGroups, int datePlayedMask, int betSizingId, double actionProfit)
        {
            // Copies the board groups so the sentinel 0 can be added without touching the caller's
            // list. An empty board list becomes [0], so each hit group still yields a record: hit
            // groups {3,5} with no board groups give records (3,0) and (5,0).
            List<ushort> listRealHitedBoardGroups = hitedBoardGroups.ToList();
            if (listRealHitedBoardGroups.Count == 0)
            {
                listRealHitedBoardGroups.Add(0);
            }

            foreach (ushort groupId in listHitedGroups)
            {
                foreach (ushort boardGroupId in listRealHitedBoardGroups)
                {
                    // The lock is taken per record, so if a duplicate throws, the pairs this call
                    // already added stay in the list.
                    lock (lockObject)
                    {
                        if (HandsIds == null) HandsIds = new List<PostflopCellHandData>();

                        // A record counts as a duplicate only when filter group, hand, board group
                        // and bet sizing all match. The vs-hero flag, date mask and profit are not
                        // compared.
                        if (HandsIds.Any(x => x.FilterGroupId == groupId
                                              && x.HandId == handId
                                              && x.BoardGroupId == boardGroupId
                                              && x.BetSizingId == betSizingId))
                        {
                            Logger.Main.LogErrorUnqiue("trying to add duplicate into postflopdata");
                            throw new ArgumentException();
                        }
                        else
                        {
                            HandsIds.AddOrInsert(new PostflopCellHandData(groupId, handId,
                                boardGroupId, isVsHeroHand, datePlayedMask, betSizingId, actionProfit), insert);
                        }
                    }
                }
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PostflopDiagramDataMemoryLight AddData(PostflopDiagramDataMemoryLight data)
        {
            lock (lockObject)
            {
                // A null source list leaves this instance unchanged. A null target takes a copy
                // instead of sharing the source list. An existing target appends the source
                // records with no duplicate check.
                if (data.HandsIds != null)
                {
                    if (HandsIds == null)
                    {
                        HandsIds = data.HandsIds?.ToList();
                    }
                    else
                    {
                        HandsIds.AddRange(data.HandsIds);
                    }
                }
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PostflopDiagramDataMemoryLight Clone()
        {
            // Clone gives the new instance its own list, so adding to one does not grow the other.
            return new PostflopDiagramDataMemoryLight().AddData(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PostflopDiagramDataProxy GetDataForGroups(IEnumerable<int> listGroups,
            Func<PostflopCellHandData,bool> handFilter = null,
            bool toSort=true)
        {
            // A missing filter accepts every record.
            handFilter = handFilter ?? (x => true);

            PostflopDiagramDataProxy returnDiagram = new PostflopDiagramDataProxy();

            // Holds the hand ids already placed in a cell. Groups are walked in the given order,
            // so a hand that hits groups A and B, requested as [B, A], appears in B only.
            HashSet<int> listAddedHands = new HashSet<int>();

            lock (lockObject)
            {
                if (HandsIds != null)
                {
                    foreach (int groupLongId in listGroups)
                    {
                        FilterGroup filterGroup = groupLongId.GetEntity<FilterGroup>();
                        // A group id with no entity is skipped and gets no cell.
                        if (filterGroup != null)
                        {
                            // Records store the short group id, so the long id is converted before
                            // matching.
                            ushort shortGroupId = groupLongId.GetFilterGroupShortId();
                            PostflopDiagramCellDataProxy cellData = new PostflopDiagramCellDataProxy()
                            { FilterGroupId = groupLongId, FilterGroup = filterGroup };
                            returnDiagram.ListCellDataProxies.Add(cellData);

                            IEnumerable<PostflopCellHandData> x;
                            if (!toSort)
                            {
                                // Distinct keyed on HandId collapses a hand's several board-group
                                // and bet-sizing records into one entry, so each hand counts once
                                // per cell.
                                x = HandsIds.Where(y => y.FilterGroupId == shortGroupId 
                                                   && handFilter(y)
                                                   && !listAddedHands.Contains(y.HandId)
                                ).Distinct(new ComparerLamda<PostflopCellHandData>(y => y.HandId, y => y.HandId, true));
                            }
                            else
                            {
                                var tempHands = HandsIds.Where(y => y.FilterGroupId == shortGroupId 
                                                               && handFilter(y)
                                                               && !listAddedHands.Contains(y.HandId)
                                    ).Distinct(new ComparerLamda<PostflopCellHandData>(y => y.HandId, y => y.HandId, true))
                                    .ToList();

                                // Ordering uses the negated DatePlayed as its key. The unsorted
                                // branch keeps list order.
                                x = tempHands
                                    .SortBy(y => 
                                                -y.DatePlayed);
                                
                            }

                            foreach (PostflopCellHandData handData in x)
                            {
                                // The hand is recorded before the next group is queried, which
                                // stops later cells from reusing it.
                                listAddedHands.Add(handData.HandId);

                                cellData.ListHitedHandsIds.Add(handData.HandId);
                                // Each hand adds one to the cell count and to the diagram total,
                                // and adds its profit to both the cell's list and its running sum.
                                cellData.HitedHandsCount++;
                                cellData.ActionProfitsInHands.Add(handData.ActionProfit);
                                cellData.ActionProfit += handData.ActionProfit;
                                returnDiagram.TotalHands++;
                            }
                        }
                    }
                }
            }

            return returnDiagram;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<int> GetAllHandsIds()
        {
            lock (lockObject)
            {
                // Yields one id per record, so a hand with several records appears several times.
                // A null list gives an empty list.
                return HandsIds
                    ?.SortBy(x => -x.DatePlayed)
                    .Select(x => x.HandId) ?? new List<int>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetGroupId(int handId)
        {
            lock (lockObject)
            {
                if (HandsIds == null)
                {
                    return 0;
                }

                // Uses the first record for the hand and converts its stored short group id back
                // to the long form. A null list returns 0 without conversion.
                return (HandsIds?.FirstOrDefault(x => x.HandId == handId).FilterGroupId ?? 0)
                    .GetFilterGroupLongId();
            }
        }

        #endregion
    }
}
