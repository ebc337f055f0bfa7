/*
 * Protobuf client request that binds a serial to a nickname within a room. Its interface ties it
 * to SerialNicknameBindAnswer as the expected reply type.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ClientServerCommon
{
	[ProtoContract]
	[PacketType(PacketTypes.SerialNicknameBindRequest)]
	public class SerialNicknameBindRequest : IRequestClientPacket<SerialNicknameBindAnswer>, IClientPacket
	{
		/// <summary>
		/// Tags 1–4 are the wire identity of the fields, so they must stay unchanged for both sides
		/// to agree.
		/// </summary>
		[ProtoMember(1)]
		public ClientPacketHeader Header { get; set; }

		[ProtoMember(2)]
		public string Serial;

		[ProtoMember(3)]
		public string Nickname;

		[ProtoMember(4)]
		public int RoomId;
	}
}
