/*
 * Protobuf answer reporting whether a beta serial is active, plus a reason text for the inactive
 * case.
 */
using ProtoBuf;

namespace ClientServerCommon
{
    [PacketType(PacketTypes.BetaSerialVerifyAnswer)]
    [ProtoContract]
    public class BetaSerialVerifyAnswer
    {
        [ProtoMember(1)]
        public bool IsActive;

        [ProtoMember(2)]
        public string InactiveReason;
    }
}
