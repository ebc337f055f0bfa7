/*
 * Protobuf packet, registered under the VersionInfoAnswer packet type, that tells the client the
 * current version, whether updating is required, and a set of localized links. Most links come as
 * English and Russian pairs, while a few, such as SessionLordUrl and TableOptimizerUrl, have one
 * value.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ClientServerCommon
{
	[PacketType(PacketTypes.VersionInfoAnswer)]
	[ProtoContract]
	public class VersionInfo
	{
		/// <summary>
		/// Field tags go 1, then 3 to 31, and tag 2 is not used by any field here. Each tag is the
		/// field's identity on the wire, so a new field needs a tag not listed here.
		/// </summary>
		[ProtoMember(1)]
		public string CurrentVersion;

		[ProtoMember(3)]
		public bool IsRequired;

		[ProtoMember(4)]
		public string PlanetConverterUrlEn;

		[ProtoMember(5)]
		public string PlanetConverterUrlRu;

		[ProtoMember(6)]
		public string WPNToolsUrlEn;

		[ProtoMember(7)]
		public string WPNToolsUrlRu;

		[ProtoMember(8)]
		public string MPNToolsUrlEn;

		[ProtoMember(9)]
		public string MPNToolsUrlRu;

		[ProtoMember(10)]
		public string CaptionsUrlEn;

		[ProtoMember(11)]
		public string CaptionsUrlRu;

		[ProtoMember(12)]
		public string StarsHelperUrlEn;

		[ProtoMember(13)]
		public string StarsHelperUrlRu;

		[ProtoMember(14)]
		public string SessionLordUrl;

		[ProtoMember(15)]
		public string WhatsNewUrlEn;

		[ProtoMember(16)]
		public string WhatsNewUrlRu;

		[ProtoMember(17)]
		public string PurchaseUrlEn;

		[ProtoMember(18)]
		public string PurchaseUrlRu;

		[ProtoMember(19)]
		public string ExpressionHelpUrlEn;

		[ProtoMember(20)]
		public string ExpressionHelpUrlRu;

		[ProtoMember(21)]
		public string IPokerToolsUrlEn;

		[ProtoMember(22)]
		public string IPokerToolsUrlRu;

		[ProtoMember(23)]
		public string WhyDynamicHUDIsNotSupportedUrlEn;

		[ProtoMember(24)]
		public string WhyDynamicHUDIsNotSupportedUrlRu;

		[ProtoMember(25)]
		public string WhyHhConverterRequiredUrlEn;

		[ProtoMember(26)]
		public string WhyHhConverterRequiredUrlRu;

		[ProtoMember(27)]
		public string WhySidesoftwareRequiredUrlEn;

		[ProtoMember(28)]
		public string WhySidesoftwareRequiredUrlRu;

		[ProtoMember(29)]
		public string TableOptimizerUrl;

		/// <summary>
		/// This pair's tags run Ru then En, the reverse of the other pairs, so match by tag, not by
		/// position.
		/// </summary>
		[ProtoMember(30)]
		public string KingsConverterUrlRu;

		[ProtoMember(31)]
		public string KingsConverterUrlEn;
	}
}
