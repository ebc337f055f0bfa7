/*
 * Defines the record for one affiliate transaction as a protobuf-net contract: username, purchase
 * time, two yes/no flags, total amount and commission. Each property is bound to a fixed field
 * number, and serializers on both sides match fields by that number rather than by name.
 */
using ProtoBuf;
using System;
using System.Runtime.CompilerServices;

namespace ClientServerCommon
{
    [ProtoContract]
    public class AffiliateTransanctionData
    {
        /// <summary>
        /// Field numbers 1 to 6 identify each property in the serialized form, so renumbering or
        /// reusing one breaks reading data written earlier.
        /// </summary>
        [ProtoMember(1)]
        public string UsernameString { [MethodImplAttribute(MethodImplOptions.NoInlining)]get; [MethodImplAttribute(MethodImplOptions.NoInlining)]set; }

        [ProtoMember(2)]
        public DateTime PurchaseDateTime { [MethodImplAttribute(MethodImplOptions.NoInlining)]get; [MethodImplAttribute(MethodImplOptions.NoInlining)]set; }

        [ProtoMember(3)]
        public bool IsPurchaseOfSerial { [MethodImplAttribute(MethodImplOptions.NoInlining)]get; [MethodImplAttribute(MethodImplOptions.NoInlining)]set; }

        [ProtoMember(4)]
        public bool IsPayedToAffiliate { [MethodImplAttribute(MethodImplOptions.NoInlining)]get; [MethodImplAttribute(MethodImplOptions.NoInlining)]set; }

        /// <summary>
        /// TotalAmount and Commission are stored independently; nothing here derives one from the
        /// other.
        /// </summary>
        [ProtoMember(5)]
        public double TotalAmount { [MethodImplAttribute(MethodImplOptions.NoInlining)]get; [MethodImplAttribute(MethodImplOptions.NoInlining)]set; }

        [ProtoMember(6)]
        public double Commission { [MethodImplAttribute(MethodImplOptions.NoInlining)]get; [MethodImplAttribute(MethodImplOptions.NoInlining)]set; }
    }
}
