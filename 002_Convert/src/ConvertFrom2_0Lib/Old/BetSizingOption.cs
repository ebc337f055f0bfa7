/*
 * Describes one bet-sizing rule as a protobuf-net contract: an action type and hand stage plus
 * amount and stack-size ranges and flags that qualify how the amount is measured. Equals compares
 * the options field by field, and GetKey reduces an option to its action type and hand stage.
 */
using System;
using ZenreVex.Poker;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class BetSizingOption : IEquatable<BetSizingOption>
    {
        [ProtoMember(1)]
        public int IdShort;
        [ProtoMember(2)]
        public String Description;
        /// <summary>
        /// IsRequired makes protobuf-net write this member even when it holds its default value.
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

        /// <summary>
        /// Compares every serialized field except InM; the two ranges are compared through their
        /// own Equals.
        /// </summary>
        public bool Equals(BetSizingOption other)
        {
            if (other.IdShort != this.IdShort || other.Description != this.Description || other.ActionType != this.ActionType || other.HandStage != this.HandStage || !other.AmountRange.Equals(this.AmountRange) || other.ToPot != this.ToPot)
                return false;

            if (other.InBB != this.InBB)
                return false;

            if (other.ToPrevAction != this.ToPrevAction)
                return false;

            if (!other.StacksizeToXRange.Equals(this.StacksizeToXRange) || other.IsAllin != this.IsAllin)
                return false;

            return other.NotAllin == this.NotAllin;
        }

        /// <summary>
        /// Options that differ only in amounts, ranges or flags produce the same key.
        /// </summary>
        public BetSizingOptionKey GetKey()
        {
            BetSizingOptionKey key = new BetSizingOptionKey();

            key.ActionType = this.ActionType;
            key.HandStage = this.HandStage;
            return key;
        }
    }
}
