/*
 * Hero-only form of the next-action counters. Four longs each pack slots that BitHelper addresses
 * with width 21 at offsets 0, 21 and 42. Fold, call and raise live in the FoldCallRaise fields at
 * 42, 21 and 0, and bet and check live in the BetCheck fields at 21 and 0. Increment adds one to a
 * slot, AddData merges another instance slot by slot, and Clone runs AddData on a fresh object.
 * The getters pair each case slot with its opportunity slot for StatValueHelper.
 */
using System;
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// The four longs are the whole serialized state. Their ProtoMember numbers must stay as they
    /// are for stored data to load into the right fields.
    /// </summary>
    [ProtoContract]
    public class NextHerosActionsStatData : global::Common.ICloneable<NextHerosActionsStatData>
    {
        //Heroes
        [ProtoMember(1)]
        public long FoldCallRaiseCasesHeros;

        /// <summary>
        /// Opportunity counterpart of FoldCallRaiseCasesHeros, with fold, call and raise at the
        /// same offsets.
        /// </summary>
        [ProtoMember(2)]
        public long FoldCallRaiseOppsHeros;

        /// <summary>
        /// Bets are counted at offset 21 and checks at offset 0.
        /// </summary>
        [ProtoMember(3)]
        public long BetCheckCasesHeros;

        [ProtoMember(4)]
        public long BetCheckOppsHeros;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Increment(ActionTypes actionType, bool hitCase, bool hitOpp)
        {
            // hitCase and hitOpp each decide on their own whether their field is bumped. An action
            // outside the five cases leaves all fields unchanged.
            switch (actionType)
            {
                case ActionTypes.Fold:
                    // Example: a fold with both flags true adds 1 to the offset-42 slot of both
                    // FoldCallRaiseCasesHeros and FoldCallRaiseOppsHeros.
                    FoldCallRaiseCasesHeros = hitCase ? BitHelper.Increment(FoldCallRaiseCasesHeros, 21, 42, 1) : FoldCallRaiseCasesHeros;
                    FoldCallRaiseOppsHeros = hitOpp ? BitHelper.Increment(FoldCallRaiseOppsHeros, 21, 42, 1) : FoldCallRaiseOppsHeros;
                    break;
                case ActionTypes.Call:
                    FoldCallRaiseCasesHeros = hitCase ? BitHelper.Increment(FoldCallRaiseCasesHeros, 21, 21, 1) : FoldCallRaiseCasesHeros;
                    FoldCallRaiseOppsHeros = hitOpp ? BitHelper.Increment(FoldCallRaiseOppsHeros, 21, 21, 1) : FoldCallRaiseOppsHeros;
                    break;
                case ActionTypes.Raise:
                    FoldCallRaiseCasesHeros = hitCase ? BitHelper.Increment(FoldCallRaiseCasesHeros, 21, 0, 1) : FoldCallRaiseCasesHeros;
                    FoldCallRaiseOppsHeros = hitOpp ? BitHelper.Increment(FoldCallRaiseOppsHeros, 21, 0, 1) : FoldCallRaiseOppsHeros;
                    break;
                case ActionTypes.Bet:
                    // Bet and check only touch the BetCheck fields, at offsets 21 and 0.
                    BetCheckCasesHeros = hitCase ? BitHelper.Increment(BetCheckCasesHeros, 21, 21, 1) : BetCheckCasesHeros;
                    BetCheckOppsHeros = hitOpp ? BitHelper.Increment(BetCheckOppsHeros, 21, 21, 1) : BetCheckOppsHeros;
                    break;
                case ActionTypes.Check:
                    BetCheckCasesHeros = hitCase ? BitHelper.Increment(BetCheckCasesHeros, 21, 0, 1) : BetCheckCasesHeros;
                    BetCheckOppsHeros = hitOpp ? BitHelper.Increment(BetCheckOppsHeros, 21, 0, 1) : BetCheckOppsHeros;
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NextHerosActionsStatData AddData(NextHerosActionsStatData data)
        {
            // Each of the three slots in data is read out and added into the same slot here, one
            // call per slot. For example, a raise slot of 4 here plus 1 in data gives 5.
            FoldCallRaiseCasesHeros = BitHelper.Increment(FoldCallRaiseCasesHeros, 21, 42, (int)BitHelper.GetBits(data.FoldCallRaiseCasesHeros, 21, 42));
            FoldCallRaiseCasesHeros = BitHelper.Increment(FoldCallRaiseCasesHeros, 21, 21, (int)BitHelper.GetBits(data.FoldCallRaiseCasesHeros, 21, 21));
            FoldCallRaiseCasesHeros = BitHelper.Increment(FoldCallRaiseCasesHeros, 21, 0, (int)BitHelper.GetBits(data.FoldCallRaiseCasesHeros, 21, 0));

            FoldCallRaiseOppsHeros = BitHelper.Increment(FoldCallRaiseOppsHeros, 21, 42, (int)BitHelper.GetBits(data.FoldCallRaiseOppsHeros, 21, 42));
            FoldCallRaiseOppsHeros = BitHelper.Increment(FoldCallRaiseOppsHeros, 21, 21, (int)BitHelper.GetBits(data.FoldCallRaiseOppsHeros, 21, 21));
            FoldCallRaiseOppsHeros = BitHelper.Increment(FoldCallRaiseOppsHeros, 21, 0, (int)BitHelper.GetBits(data.FoldCallRaiseOppsHeros, 21, 0));

            BetCheckCasesHeros = BitHelper.Increment(BetCheckCasesHeros, 21, 42, (int)BitHelper.GetBits(data.BetCheckCasesHeros, 21, 42));
            BetCheckCasesHeros = BitHelper.Increment(BetCheckCasesHeros, 21, 21, (int)BitHelper.GetBits(data.BetCheckCasesHeros, 21, 21));
            BetCheckCasesHeros = BitHelper.Increment(BetCheckCasesHeros, 21, 0, (int)BitHelper.GetBits(data.BetCheckCasesHeros, 21, 0));

            BetCheckOppsHeros = BitHelper.Increment(BetCheckOppsHeros, 21, 42, (int)BitHelper.GetBits(data.BetCheckOppsHeros, 21, 42));
            BetCheckOppsHeros = BitHelper.Increment(BetCheckOppsHeros, 21, 21, (int)BitHelper.GetBits(data.BetCheckOppsHeros, 21, 21));
            BetCheckOppsHeros = BitHelper.Increment(BetCheckOppsHeros, 21, 0, (int)BitHelper.GetBits(data.BetCheckOppsHeros, 21, 0));
            // Returns this so Clone can chain the merge onto a new instance; data is not modified.
            return this;
        }

        public StatValue HeroRaisesValue
        {
            // Raises come from offset 0 of the cases field and the opps field, passed as one pair.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return StatValueHelper.GetStatValue((int)BitHelper.GetBits(FoldCallRaiseCasesHeros, 21, 0), (int)BitHelper.GetBits(FoldCallRaiseOppsHeros, 21, 0)); }
        }


        public StatValue HeroCallsValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Calls use offset 21 of the fold/call/raise fields.
                return StatValueHelper.GetStatValue((int) BitHelper.GetBits(FoldCallRaiseCasesHeros, 21, 21),
                    (int) BitHelper.GetBits(FoldCallRaiseOppsHeros, 21, 21));
            }
        }


        public StatValue HeroFoldsValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Folds use offset 42, the top slot.
                return StatValueHelper.GetStatValue((int)BitHelper.GetBits(FoldCallRaiseCasesHeros, 21, 42),
                    (int)BitHelper.GetBits(FoldCallRaiseOppsHeros, 21, 42));
            }
        }

        public StatValue HeroBetsValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Bets use offset 21 of the bet/check fields.
                return StatValueHelper.GetStatValue((int)BitHelper.GetBits(BetCheckCasesHeros, 21, 21),
                    (int)BitHelper.GetBits(BetCheckOppsHeros, 21, 21));
            }
        }

        public StatValue HeroChecksValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Checks use offset 0 of the bet/check fields.
                return StatValueHelper.GetStatValue((int)BitHelper.GetBits(BetCheckCasesHeros, 21, 0),
                    (int)BitHelper.GetBits(BetCheckOppsHeros, 21, 0));
            }
        }

        public bool HasOpps
        {
            // True when either opportunity long is nonzero in any slot. Case counts alone do not
            // make it true.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return BetCheckOppsHeros != 0 || FoldCallRaiseOppsHeros != 0; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NextHerosActionsStatData Clone()
        {
            // A new instance starts at zero, so merging this into it reproduces every slot of this
            // instance in the copy.
            return new NextHerosActionsStatData().AddData(this);
        }
    }
}
