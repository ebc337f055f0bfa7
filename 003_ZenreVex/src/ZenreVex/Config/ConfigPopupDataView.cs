/*
 * Holds persisted popup settings with the same auto-vs-hero options as the HUD settings,
 * serialized by protobuf-net and reached through the lazily loaded singleton I.
 */
using System;
using Common;
using ProtoBuf;

namespace ZenreVex.Config
{
	[Serializable]
	[ProtoContract]
	[ViewModel(typeof(ConfigPopupDataViewViewModel))]
	[AutoView]
	[global::Common.Config]
	public class ConfigPopupDataView : SingleFileObject<ConfigPopupDataView>
	{
		static ConfigPopupDataView _instance;
		public static ConfigPopupDataView I => _instance ?? (_instance = new ConfigPopupDataView().Load());

		/// <summary>
		/// IsRequired makes protobuf-net write the value even when it is the default, such as false
		/// or 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
		public bool ShowAutoVsHero;

		[ProtoMember(2, IsRequired = true)]
		public int MinOppsToShowAutoVsHero;

		[ProtoMember(3, IsRequired = true)]
		public int MinOppsToSubstituteByAutoVsHero;
	}
}
