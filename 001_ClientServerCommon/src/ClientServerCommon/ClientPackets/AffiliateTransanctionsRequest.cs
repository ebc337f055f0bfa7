/*
 * Protobuf request that names one affiliate by AffiliateId and is typed to expect an
 * AffiliateTransanctionsAnswer in return.
 */
using ProtoBuf;

namespace ClientServerCommon
{
    [ProtoContract]
    [PacketType(PacketTypes.AffiliateTransanctionsRequest)]
    public class AffiliateTransanctionsRequest : IRequestClientPacket<AffiliateTransanctionsAnswer>
    {
        [ProtoMember(1)]
        public ClientPacketHeader Header { get; set; }

        [ProtoMember(2)]
        public string AffiliateId { get; set; }
    }
}
