using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Model;
using ProtoBuf;

namespace ZenreVex.Config {
	[Serializable]
	[Config]
	[ViewModel(typeof(ConfigColorMarkersViewModel))]
	[ProtoContract]
	public partial class ConfigColorMarkers : SingleFileObject<ConfigColorMarkers>, IHasDefault<ConfigColorMarkers>
	{
		#region Serialized properties

		[ProtoMember(1)] public List<ColorMarker> ColorMarkers;

		#endregion

		#region Non-serialized properties

		public static ColorMarker EmptyColorMarker;

		#endregion

		#region Static part

		private static ConfigColorMarkers _instance;

		/// <summary>
		/// fields are not initialized
		/// methods need Load() or Save() to be initialized
		/// </summary>
		public static ConfigColorMarkers I => _instance ?? (_instance = new ConfigColorMarkers().Load());

		public ConfigColorMarkers Default()
		{
			// Each call returns a fresh object whose two markers have fixed Guids, so their ids
			// match across calls; one is flagged IsReg and the other is not.
			return new ConfigColorMarkers
			{
				ColorMarkers = new List<ColorMarker>
				{
					new ColorMarker {Id = new Guid("6f3d2f1e-5b0a-4c1e-9a53-2d0f6c1b7a01"), Color = "#FFA30407", Description = "Reg", IsReg = true},
					new ColorMarker {Id = new Guid("6f3d2f1e-5b0a-4c1e-9a53-2d0f6c1b7a02"), Color = "#FF029B02", Description = "Fish", IsReg = false}
				}
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ConfigColorMarkers()
		{
			EmptyColorMarker = new ColorMarker {Color = "#353535"};
		}

		#endregion

	}
}
