/*
 * Stores the stats popup settings through protobuf and exposes them as a shared instance, I, that
 * is loaded on first use. HoverDelay returns the HUD delay or the popup delay from that instance.
 */
using System;
using Common;
using ProtoBuf;

namespace ZenreVex.Config
{
	[Serializable]
	[ProtoContract]
	[Config]
	[ViewModel(typeof(ConfigStatsPopupGeneralViewModel))]
	public class ConfigStatsPopupGeneral : SingleFileObject<ConfigStatsPopupGeneral>
	{
		static ConfigStatsPopupGeneral instance;
		public static ConfigStatsPopupGeneral I => instance ?? (instance = new ConfigStatsPopupGeneral().Load());

		/// <summary>
		/// Protobuf identifies saved fields by these numbers, so changing them breaks reading
		/// existing files.
		/// </summary>
		[ProtoMember(1)]
		public bool OpenAssignedPopupOnMouseClick = false;
		[ProtoMember(2)]
		public int StatsPopupOnHoverDelayInPopup = 0;
		[ProtoMember(3)]
		public int StatsPopupOnHoverDelayInHud = 0;
		[ProtoMember(4)]
		public bool HideDefaultPopupIfAssigned = false;

		public static int HoverDelay(bool isHud)
		{
			return isHud ? I.StatsPopupOnHoverDelayInHud : I.StatsPopupOnHoverDelayInPopup;
		}
	}
}
