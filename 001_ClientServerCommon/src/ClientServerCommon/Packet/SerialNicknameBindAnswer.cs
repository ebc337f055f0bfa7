/*
 * Protobuf answer packet that says whether the HUD is allowed and, as free text, why it may not
 * be.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ClientServerCommon
{
	[PacketType(PacketTypes.SerialNicknameBindAnswer)]
	[ProtoContract]
	public class SerialNicknameBindAnswer
	{
		[ProtoMember(1)]
		public bool IsHudAllowed;

		[ProtoMember(2)]
		public string Reason;
	}
}
