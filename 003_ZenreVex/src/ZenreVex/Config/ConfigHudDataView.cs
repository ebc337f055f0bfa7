/*
 * Holds persisted HUD display settings, serialized with protobuf-net and reached through the
 * lazily loaded singleton I.
 */
using System;
using Common;
using ProtoBuf;

namespace ZenreVex.Config
{
    [Serializable]
	[ProtoContract]
	[AutoView]
    [ViewModel(typeof(ConfigHudDataViewViewModel))]
	[global::Common.Config]
    public class ConfigHudDataView : SingleFileObject<ConfigHudDataView>
	{
		#region Static

		static ConfigHudDataView _instance;
		/// <summary>
		/// On first access this builds an instance, calls Load on it and caches the result in
		/// _instance for later calls.
		/// </summary>
		public static ConfigHudDataView I => _instance ?? (_instance = new ConfigHudDataView().Load());

		#endregion

		[ProtoMember(1)] public bool ShowOpportunities;

		[ProtoMember(6)] public bool ShowAutoVsHero;

		[ProtoMember(4, IsRequired=true)] public int MinOppsToShowAutoVsHero;

		[ProtoMember(5, IsRequired=true)] public int MinOppsToSubstituteByAutoVsHero;
	}
}
