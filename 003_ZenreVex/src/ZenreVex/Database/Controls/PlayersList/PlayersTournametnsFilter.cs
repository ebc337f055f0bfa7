/*
 * Stores the tournament player filter as six ranges serialized with protobuf-net, and can tell
 * whether every range is at its default extent.
 */
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.Database
{

    [ProtoContract]
    public partial class PlayersTournametnsFilter
    {
        /// <summary>
        /// The ProtoMember numbers are wire tags. Changing or reusing one makes previously stored
        /// filters read back into a different field.
        /// </summary>
        [ProtoMember(1)]
        public Range HandsRange;

        [ProtoMember(2)]
        public Range VpipRange;

        [ProtoMember(3)]
        public Range PfrRange;

        [ProtoMember(4)]
        public Range TournamentsCountRange;

        [ProtoMember(5)]
        public Range RoiRange;

        [ProtoMember(6)]
        public Range WonRange;

        /// <summary>
        /// True only when HandsRange and TournamentsCountRange report IsZeroToInf, VpipRange and
        /// PfrRange report IsFrom0To100, and RoiRange and WonRange report IsInfToInf.
        /// </summary>
        public bool IsDefault()
        {
            if (HandsRange.IsZeroToInf && VpipRange.IsFrom0To100 && PfrRange.IsFrom0To100
                && RoiRange.IsInfToInf && TournamentsCountRange.IsZeroToInf && WonRange.IsInfToInf)
            {
                return true;
            }

            return false;
        }
    }
}
