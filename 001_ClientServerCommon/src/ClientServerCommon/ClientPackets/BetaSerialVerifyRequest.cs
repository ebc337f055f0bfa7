/*
 * Protobuf request sending a client header and a beta serial; its generic interface names
 * BetaSerialVerifyAnswer as the expected reply.
 */
using ProtoBuf;

namespace ClientServerCommon
{
    [ProtoContract]
    [PacketType(PacketTypes.BetaSerialVerifyRequest)]
    public class BetaSerialVerifyRequest : IRequestClientPacket<BetaSerialVerifyAnswer>
    {
        [ProtoMember(1)]
        public ClientPacketHeader Header { get; set; }

        /// <summary>
        /// Protobuf identifies fields by these tag numbers, not by property names, so changing 1 or
        /// 2 breaks compatibility with existing peers.
        /// </summary>
        [ProtoMember(2)]
        public string Serial { get; set; }
    }
}
