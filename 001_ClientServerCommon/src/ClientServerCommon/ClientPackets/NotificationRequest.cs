/*
 * Protobuf request holding only a client header; its generic interface names NotificationAnswer as
 * the expected reply.
 */
using ProtoBuf;

namespace ClientServerCommon
{
    [ProtoContract]
    [PacketType(PacketTypes.NotificationRequest)]
    public class NotificationRequest : IRequestClientPacket<NotificationAnswer>
    {
        [ProtoMember(1)]
        public ClientPacketHeader Header { get; set; }
    }
}
