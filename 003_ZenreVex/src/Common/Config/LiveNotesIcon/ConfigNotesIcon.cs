using System;
using Common;
using ZenreVex.Model;
using ProtoBuf;

namespace ZenreVex.Config
{
	[Serializable]
	[Config]
	[ProtoContract]
	[ViewModel(typeof(ConfigNotesIconViewModel))]
	[AutoView]
	public class ConfigNotesIcon : SingleFileObject<ConfigNotesIcon>
	{
		#region Serialized properties

		[ProtoMember(1)] public bool ToShowOnlyWithShowdown;

		/// <summary>
		/// Minimum size of the pot, when the sticky notes will be showed
		/// </summary>
		[ProtoMember(2)] public double MinPotSizeToShowInBB;

		#endregion

		#region Static part

		private static ConfigNotesIcon _instance;

		/// <summary>
		/// fields are not initialized
		/// methods need Load() or Save() to be initialized
		/// </summary>
		public static ConfigNotesIcon I => _instance ?? (_instance = new ConfigNotesIcon().Load());

		#endregion

		#region Non-serialized Properties

		[AutoView(IsIngored = true)] public double Width { get; set; }

		[AutoView(IsIngored = true)] public double Height { get; set; }

		[AutoView(IsIngored = true)] public double MarkerWidth { get; set; }

		[AutoView(IsIngored = true)] public double MarkerHeight { get; set; }


		[AutoView(IsIngored = true)] public string Background { get; set; }

		[AutoView(IsIngored = true)] public string MarkerBackground { get; set; }

		[AutoView(IsIngored = true)] public string Foreground { get; set; }

		[AutoView(IsIngored = true)] public int FontSize { get; set; }

		#endregion
	}
}
