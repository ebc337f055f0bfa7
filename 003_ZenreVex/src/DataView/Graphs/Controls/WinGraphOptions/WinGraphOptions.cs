/*
 * Serialized switches for the win graph: protobuf fields 1–4 pick which of the four lines are
 * shown, and field 5 holds the amount units. IsAnyGraphShown reports whether at least one line is
 * on.
 */
using System.Xml.Serialization;
using Common;
using ProtoBuf;

namespace ZenreVex.DataView
{
    [ProtoContract]
    public class WinGraphOptions
    {
        [ProtoMember(1, IsRequired = true)]
        public bool IsNetWonShown;

        [ProtoMember(2, IsRequired = true)]
        public bool IsWonWithoutSdShown;

        [ProtoMember(3, IsRequired = true)]
        public bool IsWonAtSdShown;

        [ProtoMember(4, IsRequired = true)]
        public bool IsAllinEvShown;

        /// <summary>
        /// This field is not marked IsRequired, unlike the four visibility flags.
        /// </summary>
        [ProtoMember(5)]
        public AmountUnits AmountUnits;

        public bool IsAnyGraphShown()
        {
            return (IsNetWonShown) || IsWonWithoutSdShown || IsWonAtSdShown || IsAllinEvShown;
        }
    }
}
