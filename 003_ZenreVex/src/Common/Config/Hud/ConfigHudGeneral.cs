using System;
using System.Runtime.CompilerServices;
using Common;
using ProtoBuf;

namespace ZenreVex.Config {

	[Serializable]
	[Config]
	[ProtoContract]
	[ViewModel(typeof(ConfigHudGeneralViewModel))]
	public class ConfigHudGeneral : SingleFileObject<ConfigHudGeneral> {

		#region Serialized properties


		/// <summary>
		/// IsRequired = true makes protobuf-net write this field even when it holds its default
		/// value, so a stored zero or false is kept rather than omitted; members without it are
		/// skipped when default.
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
		public double HudAreaGapX;

		[ProtoMember(2, IsRequired = true)]
		public double HudAreaGapY;

		[ProtoMember(3, IsRequired = true)]
		public bool HideHudIfFolded;

		[ProtoMember(4)]
		public bool IsHudLocked;

		[ProtoMember(5)]
		public bool CustomGapBetweenStats;

		[ProtoMember(6)]
		public double GapBetweenStatsX;

		[ProtoMember(7, IsRequired = true)]
		public double GapBetweenStatsY;

		[ProtoMember(8, IsRequired = true)]
		public bool HideHudIfHeroFolded;

		[ProtoMember(9, IsRequired = true)]
		public bool EnableHudScaling;

		[ProtoMember(10)]
		public bool UpdateOnTheFly;

		[ProtoMember(11)]
		public bool EnableHudBasedOnConvertedHh;

		[ProtoMember(12)]
		public bool UpdateHudOnlyOnHerosAction;

		[ProtoMember(13, IsRequired = true)]
		public double MinHudScaleRatio;

		[ProtoMember(14, IsRequired = true)]
		public bool ShowLastShowdown;

		#endregion

		#region Static part

		private static ConfigHudGeneral _instance;

		/// <summary>
		/// fields are not initialized
		/// methods need Load() or Save() to be initialized
		/// </summary>
		public static ConfigHudGeneral I {[MethodImpl(MethodImplOptions.NoInlining)] get => _instance ?? (_instance = new ConfigHudGeneral().Load()); }

		#endregion

		#region Constants

		public const double MinGapBetweenStatsY = 3;

		public const int ShowdownCardsDisplayIntervalMs = 8000;

		#endregion
	}
}
