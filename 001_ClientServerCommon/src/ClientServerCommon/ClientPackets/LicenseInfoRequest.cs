/*
 * Protobuf request holding only a client header; its generic interface names LicenseInfoAnswer as
 * the expected reply.
 */
using ProtoBuf;

namespace ClientServerCommon
{
    [PacketType(PacketTypes.LicenseInfoRequest)]
    [ProtoContract]
    public class LicenseInfoRequest : IRequestClientPacket<LicenseInfoAnswer>
    {
        [ProtoMember(1)]
        public ClientPacketHeader Header { get; set; }
    }
}
