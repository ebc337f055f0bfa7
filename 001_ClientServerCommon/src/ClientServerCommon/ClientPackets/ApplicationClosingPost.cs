/*
 * Protobuf message holding only a client header, tagged with the ApplicationClosingPost packet
 * type and declaring no answer type.
 */
using ProtoBuf;

namespace ClientServerCommon
{
    [PacketType(PacketTypes.ApplicationClosingPost)]
    [ProtoContract]
    public class ApplicationClosingPost : IClientPacket
    {
        [ProtoMember(1)]
        public ClientPacketHeader Header { get; set; }
    }
}
