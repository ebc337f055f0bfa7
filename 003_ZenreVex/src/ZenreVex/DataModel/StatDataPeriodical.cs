/*
 * Protobuf-serialized counts of cases and opportunities between two ushort dates, which can be
 * merged and copied.
 */
using System.Runtime.CompilerServices;
using Common;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class StatDataPeriodical : ICloneable<StatDataPeriodical>
    {
        [ProtoMember(1)]
        public ushort StartDate;

        [ProtoMember(2)]
        public ushort EndDate;

        [ProtoMember(3)]
        public ushort Cases;

        [ProtoMember(4)]
        public ushort Opps;

        /// <summary>
        /// Adds the other object's counts into this one and returns this for chaining; ushort sums
        /// wrap past 65535 in an unchecked context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatDataPeriodical AddData(StatDataPeriodical data)
        {
            Cases += data.Cases;
            Opps += data.Opps;
            return this;
        }

        /// <summary>
        /// Copies the dates and then adds this object's counts onto zeros, so Cases 3 and Opps 5
        /// become 3 and 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatDataPeriodical Clone()
        {
            return new StatDataPeriodical
            {
                StartDate = StartDate,
                EndDate = EndDate
            }.AddData(this);
        }
    }
}
