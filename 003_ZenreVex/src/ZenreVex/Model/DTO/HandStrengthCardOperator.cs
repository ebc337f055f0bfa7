/*
 * Wraps one saved hand-strength operator as a protobuf contract object.
 */
using ProtoBuf;

namespace ZenreVex.Model
{
	[ProtoContract]
	public class HandStrengthCardOperator : ZenreVex.Common.ProtoObject
	{
		[ProtoMember(1)]
		public HandStrengthOperators Operator;
	}
}
