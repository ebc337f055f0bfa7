/*
 * Describes one bet-sizing choice as a protobuf contract: an action type and hand stage, plus an
 * amount range and flags that say what the amount is measured against. The With and Set methods
 * change the instance and return it, so calls can be chained after construction. GetKey reduces an
 * option to its action type and hand stage.
 */
using ZenreVex.Common;
using ZenreVex.Poker;
using ProtoBuf;
using System;
using System.Runtime.CompilerServices;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Model
{
    [ProtoContract]
    public partial class BetSizingOption : IEquatable<BetSizingOption>
    {
        [ProtoMember(1)]
        public int IdShort;
        [ProtoMember(2)]
        public string Description;
        /// <summary>
        /// IsRequired makes protobuf-net write this value even when it equals the default.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public ActionTypes ActionType;
        [ProtoMember(5, IsRequired = true)]
        public HandStage HandStage;
        [ProtoMember(6)]
        public Range AmountRange;
        [ProtoMember(7, IsRequired = true)] 
        public bool ToPot;
        [ProtoMember(8)]
        public bool InBB;
        [ProtoMember(9)] 
        public bool ToPrevAction;
       
        [ProtoMember(10)]
        public Range StacksizeToXRange;

        [ProtoMember(11)]
        public bool IsAllin;

        [ProtoMember(12)]
        public bool NotAllin;
        [ProtoMember(13)]
        public bool InM;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BetSizingOption WithAmountRange(double left, double right)
        {
            AmountRange = new Range(left, right);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BetSizingOption SetInBB(bool value = true)
        {
            // Switching to big blinds clears ToPot but leaves ToPrevAction alone, so SetInBB()
            // followed by SetToPrevAction() leaves both flags true.
            ToPot = false;
            InBB = value;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BetSizingOption SetToPrevAction(bool value = true)
        {
            ToPot = false;
            ToPrevAction = value;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BetSizingOption WithStackToPrevAction(double from, double to)
        {
            // Unlike SetToPrevAction, this leaves ToPot unchanged.
            ToPrevAction = true;
            StacksizeToXRange = new Range(from, to);
            return this;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(BetSizingOption other)
        {
            // InM is not part of the comparison, so two options that differ only in InM compare
            // equal; both ranges compare through Range.Equals.
            return other.IdShort == IdShort
                && other.Description == Description
                && other.ActionType == ActionType
                && other.HandStage == HandStage
                && other.AmountRange.Equals(AmountRange)
                && other.ToPot == ToPot
                && other.InBB == InBB
                && other.ToPrevAction == ToPrevAction
                && other.StacksizeToXRange.Equals(StacksizeToXRange)
                && other.IsAllin == IsAllin
                && other.NotAllin == NotAllin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BetSizingOptionKey GetKey()
        {
            // Options that differ only in amounts or flags get equal keys.
            BetSizingOptionKey key = new BetSizingOptionKey();
            key.ActionType = ActionType;
            key.HandStage = HandStage;
            return key;
        }
    }
}
