/*
 * Protobuf client request carrying a serial as a Guid. Its interface pairs it with
 * VerifySerialAnswer as the reply type.
 */
using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ClientServerCommon
{
	[PacketType(PacketTypes.VerifySerialRequest)]
	[ProtoContract]
	public class VerifySerialRequest : IRequestClientPacket<VerifySerialAnswer>, IClientPacket
	{
		[ProtoMember(1)]
		public ClientPacketHeader Header { get; set; }

		[ProtoMember(2)]
		public Guid Serial;
	}
}
