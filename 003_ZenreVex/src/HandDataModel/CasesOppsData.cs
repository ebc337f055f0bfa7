/*
 * Accumulates case and opportunity counts, the hero's next-action stats and a summed action profit
 * for one entry with a byte Id. AddData merges another entry into this one in place and returns
 * this. Clone builds on that by merging the source into a fresh instance that carries only the Id.
 */
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ProtoBuf;
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class CasesOppsNextData : global::Common.ICloneable<CasesOppsNextData>
    {
        [ProtoMember(1)]
        public byte Id;

        [ProtoMember(2)]
        public CasesOpps CaseOpps;

        [ProtoMember(3)]
        public NextHerosActionsStatData NextHerosAction;

        [ProtoMember(4)]
        public double ActionProfit;

        /// <summary>
        /// This is mean profit per case: for example, an ActionProfit of 30 over 12 cases gives
        /// 2.5.
        /// </summary>
        public double ActionProfitAverage { [MethodImpl(MethodImplOptions.NoInlining)] get { return ActionProfit / CaseOpps.Cases; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NextHerosActionsStatData GetOrCreateNextAction()
        {
            if (NextHerosAction == null)
                NextHerosAction = new NextHerosActionsStatData();
            return NextHerosAction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CasesOppsNextData AddData(CasesOppsNextData data)
        {
            CaseOpps.Opps += data.CaseOpps.Opps;
            CaseOpps.Cases += data.CaseOpps.Cases;

            if (data.NextHerosAction != null)
            {
                if (NextHerosAction == null)
                {
                    // When this side has no stats yet it takes a clone of the incoming ones;
                    // otherwise the incoming stats are added into the existing object.
                    NextHerosAction = data.NextHerosAction.Clone();
                }
                else
                {
                    NextHerosAction.AddData(data.NextHerosAction);
                }
            }

            ActionProfit += data.ActionProfit;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CasesOppsNextData Clone()
        {
            return new CasesOppsNextData() { Id = Id }.AddData(this);
        }
    }
}
