/*
 * Pairs a Range with a color string, serializable through protobuf as fields 1 and 2.
 */
#region

using System;
using ProtoBuf;
using Common;
using ZenreVex.Common;
using Range = ZenreVex.Common.Range;

#endregion

namespace ZenreVex.Model
{
	[Serializable]
	[ProtoContract]
	public partial class ColorRange
	{
		[ProtoMember(1)]
		public Range Range;

		[ProtoMember(2)]
		public string Color;
	}
}
