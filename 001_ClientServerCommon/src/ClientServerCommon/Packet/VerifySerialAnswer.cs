/*
 * Protobuf answer packet reporting whether a serial was verified and, if not, a text reason.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ClientServerCommon
{
	[ProtoContract]
	[PacketType(PacketTypes.VerifySerialAnswer)]
	public class VerifySerialAnswer
	{
		[ProtoMember(1)]
		public bool IsSerialVerified;

		[ProtoMember(2)]
		public string UnverifiedReason;
	}
}
