/*
 * Protobuf client request paired with VersionInfo that carries the header and the client's current
 * version string.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ClientServerCommon
{
	[PacketType(PacketTypes.VersionInfoRequest)]
	[ProtoContract]
	public class VersionInfoRequest : IRequestClientPacket<VersionInfo>, IClientPacket
	{
		[ProtoMember(1)]
		public ClientPacketHeader Header { get; set; }

		/// <summary>
		/// This is a public field rather than a property, and protobuf-net still serializes it as
		/// member 2.
		/// </summary>
		[ProtoMember(2)]
		public string CurrentClientVersion;
	}
}
