/*
 * Protobuf client request paired with TrialInfoAnswer that carries only the packet header, as tag
 * 1.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ClientServerCommon
{
	[ProtoContract]
	[PacketType(PacketTypes.TrialInfoRequest)]
	public class TrialInfoRequest : IRequestClientPacket<TrialInfoAnswer>, IClientPacket
	{
		[ProtoMember(1)]
		public ClientPacketHeader Header { get; set; }
	}
}
