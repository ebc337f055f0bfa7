/*
 * Protobuf message holding only a client header, tagged as LastUpdateFileRequest; unlike the
 * request packets, it declares no answer type.
 */
using ProtoBuf;

namespace ClientServerCommon
{
    [PacketType(PacketTypes.LastUpdateFileRequest)]
    [ProtoContract]
    public class LastUpdateFileRequest : IClientPacket
    {
        [ProtoMember(1)]
        public ClientPacketHeader Header { get; set; }
    }
}
