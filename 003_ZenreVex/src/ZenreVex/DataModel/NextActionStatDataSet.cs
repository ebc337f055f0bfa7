/*
 * Keeps per-action counts of cases and opportunities for the hero and for villains, with three
 * counters packed into each long. Fold, call and raise share the FoldCallRaise fields at offsets
 * 42, 21 and 0. Bet and check share the BetCheck fields at offsets 21 and 0, and every slot is
 * passed to BitHelper with width 21. Increment adds one to a single slot, AddData merges another
 * set slot by slot, and Clone reuses AddData on a fresh instance. The StatValue getters read a
 * case slot and the opportunity slot at the same offset together and hand both to StatValueHelper.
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
    /// The eight longs are the only serialized state, and every getter and method works from them.
    /// The ProtoMember numbers must stay fixed so stored data reads back into the same fields.
    /// </summary>
    [ProtoContract]
    public class NextActionStatDataSet : global::Common.ICloneable<NextActionStatDataSet>
    {
        //Hero's
        [ProtoMember(1)]
        public long FoldCallRaiseCasesHeros;
        /// <summary>
        /// Opportunity counterpart of FoldCallRaiseCasesHeros with the same slot layout. A case
        /// slot and the opps slot at the same offset form one statistic.
        /// </summary>
        [ProtoMember(2)]
        public long FoldCallRaiseOppsHeros;
        /// <summary>
        /// Bets are counted at offset 21 and checks at offset 0 of this field and of
        /// BetCheckOppsHeros.
        /// </summary>
        [ProtoMember(3)]
        public long BetCheckCasesHeros;
        [ProtoMember(4)]
        public long BetCheckOppsHeros;

        //Villains
        [ProtoMember(5)]
        public long FoldCallRaiseCasesVills;
        /// <summary>
        /// Villain fields use exactly the hero layout, so each villain getter and branch mirrors
        /// its hero counterpart with only the field names changed.
        /// </summary>
        [ProtoMember(6)]
        public long FoldCallRaiseOppsVills;
        [ProtoMember(7)]
        public long BetCheckCasesVills;
        [ProtoMember(8)]
        public long BetCheckOppsVills;

        //Hero's
        public StatValue HeroRaisesValue
        {
            // Raises sit in the low slot, offset 0, of both fold/call/raise fields. For example, a
            // cases slot of 3 and an opps slot of 10 produce GetStatValue(3, 10).
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return StatValueHelper.GetStatValue((int) BitHelper.GetBits(FoldCallRaiseCasesHeros, 21, 0), (int)BitHelper.GetBits(FoldCallRaiseOppsHeros, 21, 0)); }
        }


        public StatValue HeroCallsValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Calls use the middle slot at offset 21 of the same two fields that also hold
                // raises and folds.
                return StatValueHelper.GetStatValue((int)BitHelper.GetBits(FoldCallRaiseCasesHeros, 21, 21),
                    (int)BitHelper.GetBits(FoldCallRaiseOppsHeros, 21, 21));
            }
        }


        public StatValue HeroFoldsValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Folds use the top slot at offset 42.
                return  StatValueHelper.GetStatValue((int)BitHelper.GetBits(FoldCallRaiseCasesHeros, 21, 42),
                    (int)BitHelper.GetBits(FoldCallRaiseOppsHeros, 21, 42));
            }
        }

        public StatValue HeroBetsValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Bets are read from offset 21 of the bet/check fields, the same offset Increment
                // writes for ActionTypes.Bet.
                return  StatValueHelper.GetStatValue((int)BitHelper.GetBits(BetCheckCasesHeros, 21, 21),
                    (int)BitHelper.GetBits(BetCheckOppsHeros, 21, 21));
            }
        }

        public StatValue HeroChecksValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Checks are read from offset 0 of the bet/check fields.
                return StatValueHelper.GetStatValue((int)BitHelper.GetBits(BetCheckCasesHeros, 21, 0),
                    (int)BitHelper.GetBits(BetCheckOppsHeros, 21, 0));
            }
        }

        //Villains
        public StatValue VillRaisesValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Villain getters read only the Vills fields, at the same offsets as the matching
                // hero getters.
                return  StatValueHelper.GetStatValue((int)BitHelper.GetBits(FoldCallRaiseCasesVills, 21, 0),
                    (int)BitHelper.GetBits(FoldCallRaiseOppsVills, 21, 0));
            }
        }


        public StatValue VillCallsValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return StatValueHelper.GetStatValue((int)BitHelper.GetBits(FoldCallRaiseCasesVills, 21, 21),
                    (int)BitHelper.GetBits(FoldCallRaiseOppsVills, 21, 21));
            }
        }


        public StatValue VillFoldsValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return StatValueHelper.GetStatValue((int)BitHelper.GetBits(FoldCallRaiseCasesVills, 21, 42),
                    (int)BitHelper.GetBits(FoldCallRaiseOppsVills, 21, 42));
            }
        }


        public StatValue VillBetsValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return StatValueHelper.GetStatValue((int)BitHelper.GetBits(BetCheckCasesVills, 21, 21),
                    (int)BitHelper.GetBits(BetCheckOppsVills, 21, 21));
            }
        }

        public StatValue VillChecksValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return StatValueHelper.GetStatValue((int)BitHelper.GetBits(BetCheckCasesVills, 21, 0),
                    (int)BitHelper.GetBits(BetCheckOppsVills, 21, 0));
            }
        }

        /// <summary>
        /// Merges counts from data into this instance and leaves data's fields unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NextActionStatDataSet AddData(NextActionStatDataSet data)
        {
            #region Hero
            // Each slot of data is read out separately and added into the matching slot here,
            // instead of adding the whole longs. For example, a call slot of 2 here and 5 in data
            // becomes 7.
            FoldCallRaiseCasesHeros = BitHelper.Increment(FoldCallRaiseCasesHeros, 21, 42, (int)BitHelper.GetBits(data.FoldCallRaiseCasesHeros, 21, 42));
            FoldCallRaiseCasesHeros = BitHelper.Increment(FoldCallRaiseCasesHeros, 21, 21, (int)BitHelper.GetBits(data.FoldCallRaiseCasesHeros, 21, 21));
            FoldCallRaiseCasesHeros = BitHelper.Increment(FoldCallRaiseCasesHeros, 21, 0, (int)BitHelper.GetBits(data.FoldCallRaiseCasesHeros, 21, 0));

            FoldCallRaiseOppsHeros = BitHelper.Increment(FoldCallRaiseOppsHeros, 21, 42, (int)BitHelper.GetBits(data.FoldCallRaiseOppsHeros, 21, 42));
            FoldCallRaiseOppsHeros = BitHelper.Increment(FoldCallRaiseOppsHeros, 21, 21, (int)BitHelper.GetBits(data.FoldCallRaiseOppsHeros, 21, 21));
            FoldCallRaiseOppsHeros = BitHelper.Increment(FoldCallRaiseOppsHeros, 21, 0, (int)BitHelper.GetBits(data.FoldCallRaiseOppsHeros, 21, 0));

            // All three offsets are merged for the bet/check fields as well, including offset 42,
            // which Increment never writes.
            BetCheckCasesHeros = BitHelper.Increment(BetCheckCasesHeros, 21, 42, (int)BitHelper.GetBits(data.BetCheckCasesHeros, 21, 42));
            BetCheckCasesHeros = BitHelper.Increment(BetCheckCasesHeros, 21, 21, (int)BitHelper.GetBits(data.BetCheckCasesHeros, 21, 21));
            BetCheckCasesHeros = BitHelper.Increment(BetCheckCasesHeros, 21, 0, (int)BitHelper.GetBits(data.BetCheckCasesHeros, 21, 0));

            BetCheckOppsHeros = BitHelper.Increment(BetCheckOppsHeros, 21, 42, (int)BitHelper.GetBits(data.BetCheckOppsHeros, 21, 42));
            BetCheckOppsHeros = BitHelper.Increment(BetCheckOppsHeros, 21, 21, (int)BitHelper.GetBits(data.BetCheckOppsHeros, 21, 21));
            BetCheckOppsHeros = BitHelper.Increment(BetCheckOppsHeros, 21, 0, (int)BitHelper.GetBits(data.BetCheckOppsHeros, 21, 0));
            #endregion

            #region Villains
            // The villain block repeats the same per-slot merge on the four Vills fields.
            FoldCallRaiseCasesVills = BitHelper.Increment(FoldCallRaiseCasesVills, 21, 42, (int)BitHelper.GetBits(data.FoldCallRaiseCasesVills, 21, 42));
            FoldCallRaiseCasesVills = BitHelper.Increment(FoldCallRaiseCasesVills, 21, 21, (int)BitHelper.GetBits(data.FoldCallRaiseCasesVills, 21, 21));
            FoldCallRaiseCasesVills = BitHelper.Increment(FoldCallRaiseCasesVills, 21, 0, (int)BitHelper.GetBits(data.FoldCallRaiseCasesVills, 21, 0));

            FoldCallRaiseOppsVills = BitHelper.Increment(FoldCallRaiseOppsVills, 21, 42, (int)BitHelper.GetBits(data.FoldCallRaiseOppsVills, 21, 42));
            FoldCallRaiseOppsVills = BitHelper.Increment(FoldCallRaiseOppsVills, 21, 21, (int)BitHelper.GetBits(data.FoldCallRaiseOppsVills, 21, 21));
            FoldCallRaiseOppsVills = BitHelper.Increment(FoldCallRaiseOppsVills, 21, 0, (int)BitHelper.GetBits(data.FoldCallRaiseOppsVills, 21, 0));

            BetCheckCasesVills = BitHelper.Increment(BetCheckCasesVills, 21, 42, (int)BitHelper.GetBits(data.BetCheckCasesVills, 21, 42));
            BetCheckCasesVills = BitHelper.Increment(BetCheckCasesVills, 21, 21, (int)BitHelper.GetBits(data.BetCheckCasesVills, 21, 21));
            BetCheckCasesVills = BitHelper.Increment(BetCheckCasesVills, 21, 0, (int)BitHelper.GetBits(data.BetCheckCasesVills, 21, 0));

            BetCheckOppsVills = BitHelper.Increment(BetCheckOppsVills, 21, 42, (int)BitHelper.GetBits(data.BetCheckOppsVills, 21, 42));
            BetCheckOppsVills = BitHelper.Increment(BetCheckOppsVills, 21, 21, (int)BitHelper.GetBits(data.BetCheckOppsVills, 21, 21));
            BetCheckOppsVills = BitHelper.Increment(BetCheckOppsVills, 21, 0, (int)BitHelper.GetBits(data.BetCheckOppsVills, 21, 0));
            #endregion

            // Returning this lets a merge be chained, which is how Clone builds its copy.
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Increment(bool isHerosStat, ActionTypes actionType, bool hitCase, bool hitOpp)
        {
            #region Hero
            // isHerosStat chooses the hero or the villain fields. hitCase and hitOpp are applied
            // independently, so an opportunity can be counted without a case. An ActionTypes value
            // outside these five cases changes nothing.
            if (isHerosStat)
                switch (actionType)
                {
                    case ActionTypes.Fold:
                        // Example: a hero fold with hitCase false and hitOpp true adds 1 only to
                        // the offset-42 slot of FoldCallRaiseOppsHeros.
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
                        // Bet and check write to the BetCheck fields at offsets 21 and 0, so they
                        // never touch the fold/call/raise counters.
                        BetCheckCasesHeros = hitCase ? BitHelper.Increment(BetCheckCasesHeros, 21, 21, 1) : BetCheckCasesHeros;
                        BetCheckOppsHeros = hitOpp ? BitHelper.Increment(BetCheckOppsHeros, 21, 21, 1) : BetCheckOppsHeros;
                        break;
                    case ActionTypes.Check:
                        BetCheckCasesHeros = hitCase ? BitHelper.Increment(BetCheckCasesHeros, 21, 0, 1) : BetCheckCasesHeros;
                        BetCheckOppsHeros = hitOpp ? BitHelper.Increment(BetCheckOppsHeros, 21, 0, 1) : BetCheckOppsHeros;
                        break;
                }
            #endregion
            #region Villains
            else
                switch (actionType)
                {
                    // The villain branch uses the same action-to-offset mapping as the hero
                    // branch, on the Vills fields.
                    case ActionTypes.Fold:
                        FoldCallRaiseCasesVills = hitCase ? BitHelper.Increment(FoldCallRaiseCasesVills, 21, 42, 1) : FoldCallRaiseCasesVills;
                        FoldCallRaiseOppsVills = hitOpp ? BitHelper.Increment(FoldCallRaiseOppsVills, 21, 42, 1) : FoldCallRaiseOppsVills;
                        break;
                    case ActionTypes.Call:
                        FoldCallRaiseCasesVills = hitCase ? BitHelper.Increment(FoldCallRaiseCasesVills, 21, 21, 1) : FoldCallRaiseCasesVills;
                        FoldCallRaiseOppsVills = hitOpp ? BitHelper.Increment(FoldCallRaiseOppsVills, 21, 21, 1) : FoldCallRaiseOppsVills;
                        break;
                    case ActionTypes.Raise:
                        FoldCallRaiseCasesVills = hitCase ? BitHelper.Increment(FoldCallRaiseCasesVills, 21, 0, 1) : FoldCallRaiseCasesVills;
                        FoldCallRaiseOppsVills = hitOpp ? BitHelper.Increment(FoldCallRaiseOppsVills, 21, 0, 1) : FoldCallRaiseOppsVills;
                        break;
                    case ActionTypes.Bet:
                        BetCheckCasesVills = hitCase ? BitHelper.Increment(BetCheckCasesVills, 21, 21, 1) : BetCheckCasesVills;
                        BetCheckOppsVills = hitOpp ? BitHelper.Increment(BetCheckOppsVills, 21, 21, 1) : BetCheckOppsVills;
                        break;
                    case ActionTypes.Check:
                        BetCheckCasesVills = hitCase ? BitHelper.Increment(BetCheckCasesVills, 21, 0, 1) : BetCheckCasesVills;
                        BetCheckOppsVills = hitOpp ? BitHelper.Increment(BetCheckOppsVills, 21, 0, 1) : BetCheckOppsVills;
                        break;
                }
            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasOppsOnHerosAction()
        {
            // Compares whole longs, so a nonzero count in any slot makes this true. The cases
            // fields are not consulted, so recorded cases with no opportunities give false.
            return FoldCallRaiseOppsHeros != 0 || BetCheckOppsHeros != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasOppsOnVillsAction()
        {
            // Same test on the villain opportunity fields, with the two operands in reverse order,
            // which does not change the result.
            return  BetCheckOppsVills != 0 || FoldCallRaiseOppsVills != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NextActionStatDataSet Clone()
        {
            // A new instance starts with all eight longs at zero, so merging this into it yields a
            // copy built through the same per-slot path as AddData.
            return new NextActionStatDataSet().AddData(this);
        }
    }
}
