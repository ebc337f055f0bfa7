/*
 * Holds a serializable color marker: an id, color text, description and flag, encoded for protobuf
 * by fixed field numbers.
 */
namespace ZenreVex.Model
{
	#region Using Directives

using System;

using ProtoBuf;

#endregion

[Serializable]
[ProtoContract]
public partial class ColorMarker
	{
		/// <summary>
		/// Wire format depends on these tag numbers, so renumbering breaks reading already
		/// serialized markers.
		/// </summary>
		[ProtoMember(1)]
		public Guid Id;

		[ProtoMember(2)]
		public string Color { get; set; }
		[ProtoMember(3)]
		public string Description { get; set; }
		[ProtoMember(4)]
		public bool IsReg { get; set; }
	}
}
