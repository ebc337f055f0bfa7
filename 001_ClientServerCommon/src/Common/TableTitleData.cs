/*
 * Protobuf packet describing a poker table: title, name, game and format flags, buy-in and
 * big-blind amount, and whether it exceeds license limits.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ClientServerCommon
{
	[PacketType(PacketTypes.TableTitleData)]
	[ProtoContract]
	public class TableTitleData
	{
		[ProtoMember(1)]
		public string TableTitle { get; set; }

		[ProtoMember(2)]
		public string TableName { get; set; }

		[ProtoMember(3)]
		public bool IsLimit { get; set; }

		[ProtoMember(4)]
		public bool IsOmaha { get; set; }

		[ProtoMember(5)]
		public bool IsCap { get; set; }

		[ProtoMember(6)]
		public bool IsZoom { get; set; }

		[ProtoMember(7)]
		public bool IsTourney { get; set; }

		[ProtoMember(8)]
		public bool IsHoldem { get; set; }

		/// <summary>
		/// Tag 9 is not used here, and tags must stay fixed for the wire format.
		/// </summary>
		[ProtoMember(10)]
		public bool IsOutOfLicenseLimits { get; set; }

		/// <summary>
		/// Nullable, so a table can arrive without any buy-in value.
		/// </summary>
		[ProtoMember(11)]
		public double? BuyIn { get; set; }

		[ProtoMember(12)]
		public double BBAmount { get; set; }

		[ProtoMember(13)]
		public bool IsPotLimit { get; set; }
	}
}
