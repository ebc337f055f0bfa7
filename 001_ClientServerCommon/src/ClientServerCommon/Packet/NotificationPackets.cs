/*
 * Protobuf answer packet that tells the client whether the application must close and gives the
 * reason as a ClosingReasons value.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ClientServerCommon
{
	[PacketType(PacketTypes.NotificationAnswer)]
	[ProtoContract]
	public class NotificationAnswer
	{
		[ProtoMember(1)]
		public bool CloseApplicationRequired;

		[ProtoMember(2)]
		public ClosingReasons Reason;
	}
}
