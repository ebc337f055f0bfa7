/*
 * Protobuf client request with its packet type attached, declared as paired with TableTitleData,
 * carrying a header, a table title and a room id.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ClientServerCommon
{
	[PacketType(PacketTypes.TableTitleDataRequest)]
	[ProtoContract]
	public class TableTitleDataRequest : IRequestClientPacket<TableTitleData>, IClientPacket
	{
		/// <summary>
		/// Changing these tag numbers changes the wire format, so peers that use the current tags
		/// could no longer decode this packet.
		/// </summary>
		[ProtoMember(1)]
		public ClientPacketHeader Header { get; set; }

		[ProtoMember(2)]
		public string TableTitle { get; set; }

		[ProtoMember(3)]
		public int RoomId { get; set; }
	}
}
