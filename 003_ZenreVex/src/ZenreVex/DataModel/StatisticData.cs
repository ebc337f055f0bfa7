/*
 * Keeps poker statistic counters that can be serialized with protobuf and merged together.
 * BetSizingDataSet holds a growable array of per-bet-sizing entries keyed by a small Id. It finds
 * entries by linear search and grows the array by one slot for each new Id. Increment records an
 * opportunity, and on a hit it also records the case, the hero's next-action tallies and the
 * profit. AddData merges another set by summing entries that share an Id and appending clones of
 * the rest, and Clone is AddData into an empty set. BoardGroupStatData sums the same kinds of
 * counters for one board group, and NextActionStatData packs an action type and a hero flag into
 * one mask byte.
 */
using System;
using System.Linq;
using Common;
using ZenreVex.Poker;
using ProtoBuf;
using ZenreVex.DataView;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class BetSizingDataSet : ICloneable<BetSizingDataSet>
    {
        /// <summary>
        /// Unordered and holding at most one entry per Id, since every path that adds an entry
        /// searches first; null means nothing has been recorded yet.
        /// </summary>
        [ProtoMember(1)]
        public CasesOppsNextData[] Datas;

        /// <summary>
        /// Mutates and returns this for chaining. Entries from data are cloned before they are
        /// stored, so only this set's own entries change during a merge.
        /// </summary>
        public BetSizingDataSet AddData(BetSizingDataSet data)
        {
            if (data.Datas == null)
                return this;

            if (Datas == null)
            {
                Datas = data.Datas.Select(x => x.Clone()).ToArray();
                return this;
            }

            CasesOppsNextData[] otherDatas = data.Datas;
            for (int i = 0; i < otherDatas.Length; i++)
            {
                CasesOppsNextData otherCasesOppsNextData = otherDatas[i];
                CasesOppsNextData casesOppsNextData = Datas.FirstOrDefault(x => x.Id == otherCasesOppsNextData.Id);
                if (casesOppsNextData != null)
                {
                    casesOppsNextData.AddData(otherCasesOppsNextData);
                }
                else
                {
                    // create type
                    SetArraySize(Datas.Length + 1);
                    // The array grew by exactly one slot, so the new Id's clone fills the last
                    // index.
                    Datas[Datas.Length - 1] = otherCasesOppsNextData.Clone();
                }
            }

            return this;
        }

        /// <summary>
        /// Ids above 31 throw before anything changes; the id is stored as a byte, and a missing
        /// entry is created and appended.
        /// </summary>
        public CasesOppsNextData GetOrCreateCaseOppNextData(int id)
        {
            if (id > 31)
                throw new ArgumentException("bet sizing id can't be > 31");

            if (Datas == null)
            {
                Datas = new CasesOppsNextData[]
                {
                    new CasesOppsNextData()
                    {
                        Id = (byte)id
                    }
                };
            }
            else
            {
                CasesOppsNextData oppsNextData = Datas.FirstOrDefault(x => x.Id == id);
                if (oppsNextData == null)
                {
                    SetArraySize(Datas.Length + 1);

                    oppsNextData = new CasesOppsNextData()
                    {
                        Id = (byte)id
                    };
                    Datas[Datas.Length - 1] = oppsNextData;
                }

                return oppsNextData;
            }

            // Reached only from the null branch, where the single new entry sits at index 0.
            return Datas[0];
        }

        public CasesOpps GetCaseOpp(int id)
        {
            // The null-conditional lets an empty set return default(CasesOpps) instead of
            // throwing.
            CasesOppsNextData data = Datas?.FirstOrDefault(x => x.Id == id);

            if (data == null)
                return default;

            return data.CaseOpps;
        }

        /// <summary>
        /// Nothing is recorded unless hitOpp is true. A miss raises Opps by 1 only. A hit raises
        /// Cases and Opps by 1 each and adds actionProfit. When an action type is specified and a
        /// next action is given, the hero's actual type gets a case and an opp, and each analog
        /// type gets only an opp.
        /// </summary>
        public void Increment(int id, bool hitCase, bool hitOpp, ActionTypes hitedActionType, ActionInHand nextHerosAction, double actionProfit)
        {
            if (!hitOpp)
                return;

            CasesOppsNextData oppsNextData = GetOrCreateCaseOppNextData(id);
            oppsNextData.CaseOpps.Cases += hitCase ? 1 : 0;
            oppsNextData.CaseOpps.Opps++;
            if (hitCase)
            {
                if (hitedActionType != ActionTypes.NotSpecified && nextHerosAction != null)
                {
                    oppsNextData.GetOrCreateNextAction().Increment(nextHerosAction.Type, true, true);

                    foreach (ActionTypes actionTypes in nextHerosAction.Type.GetAnalogActionTypes())
                    {
                        // Raise counts as an alternative only when the next action says a raise
                        // was possible.
                        if (actionTypes == ActionTypes.Raise && nextHerosAction.IsRaisePossible == false)
                            continue;
                        
                        oppsNextData.GetOrCreateNextAction().Increment(actionTypes, false, true);
                    }
                }
                oppsNextData.ActionProfit += actionProfit;
            }
        }

        /// <summary>
        /// Needs Datas to be non-null and size to be at least its length; entries are copied in
        /// order, and new slots stay null for the caller to fill.
        /// </summary>
        void SetArraySize(int size)
        {
            CasesOppsNextData[] tempDatas = new CasesOppsNextData[size];
            for (int i = 0; i < Datas.Length; i++)
                tempDatas[i] = Datas[i];

            Datas = tempDatas;
        }

        public NextHerosActionsStatData GetNexHerosAction(int id)
        {
            CasesOppsNextData data = Datas?.FirstOrDefault(x => x.Id == id);

            if (data == null)
                return null;

            return data.NextHerosAction;
        }

        public StatValue GetStatValue(int betSizingOptionShortId)
        {
            CasesOpps caseOpp = GetCaseOpp(betSizingOptionShortId);
            return StatValueHelper.GetStatValue(caseOpp.Cases, caseOpp.Opps);
        }

        public CasesOppsNextData GetCaseOppNextData(int shortBetSizingId)
        {
            CasesOppsNextData[] datas = Datas;
            if (datas == null)
                return null;

            return datas.FirstOrDefault(x => x.Id == shortBetSizingId);
        }

        /// <summary>
        /// Because Datas starts null, AddData clones every entry, so the copy shares no entry
        /// objects with this set.
        /// </summary>
        public BetSizingDataSet Clone()
        {
            return new BetSizingDataSet().AddData(this);
        }
    }

    [ProtoContract]
    public class BoardGroupStatData : ICloneable<BoardGroupStatData>
    {
        [ProtoMember(1)]
        public UInt16 BoardGroupId;
        [ProtoMember(2)]
        public int Cases;
        [ProtoMember(3)]
        public int Opportunites;
        [ProtoMember(4)]
        public NextHerosActionsStatData NextHerosActionsStatData;
        [ProtoMember(5)]
        public double ActionProfit;

        /// <summary>
        /// Example: ActionProfit 12.5 over Cases 5 gives 2.5; with Cases 0 the double division
        /// gives NaN or infinity instead of throwing.
        /// </summary>
        public double ActionProfitAverage => ActionProfit / Cases;

        public NextHerosActionsStatData GetNextHerosActionsStatData()
        {
            if (this.NextHerosActionsStatData == null)
                this.NextHerosActionsStatData = new NextHerosActionsStatData();

            return this.NextHerosActionsStatData;
        }

        public StatValue StatValue => StatValueHelper.GetStatValue(Cases, Opportunites);

        /// <summary>
        /// Neither checks nor changes BoardGroupId, so callers must pair groups with the same id;
        /// the other side's next-action stats are cloned on the first merge rather than shared.
        /// </summary>
        public BoardGroupStatData AddData(BoardGroupStatData data)
        {
            Cases += data.Cases;
            Opportunites += data.Opportunites;
            if (data.NextHerosActionsStatData != null)
            {
                if (this.NextHerosActionsStatData == null)
                    this.NextHerosActionsStatData = data.NextHerosActionsStatData.Clone();
                else
                    this.NextHerosActionsStatData.AddData(data.NextHerosActionsStatData);
            }
            ActionProfit += data.ActionProfit;

            return this;
        }

        public BoardGroupStatData Clone()
        {
            // BoardGroupId is copied here because AddData never copies it.
            return new BoardGroupStatData()
            {
                BoardGroupId = this.BoardGroupId
            }.AddData(this);
        }
    }

    [ProtoContract]
    public class NextActionStatData
    {
        [ProtoMember(1)]
        public byte Mask;
        [ProtoMember(2)]
        public int Cases;
        [ProtoMember(3)]
        public int Opps;

        public ActionTypes ActionType => (ActionTypes)BitHelper.GetBits(Mask, 3, 0);
        /// <summary>
        /// True only when Mask exceeds 8 (1 &lt;&lt; 3): Mask 9 gives true, Mask 8 gives false.
        /// </summary>
        public bool IsHerosNextAction => Mask > (1 << 3); // third bit is Hero (no villan)

        /// <summary>
        /// Each counter rises by one only when its own flag is set, so a call with both flags false
        /// leaves both unchanged.
        /// </summary>
        public void Increment(bool hitCase, bool hitOpp)
        {
            Cases += hitCase ? 1 : 0;
            Opps += hitOpp ? 1 : 0;
        }
    }
}
