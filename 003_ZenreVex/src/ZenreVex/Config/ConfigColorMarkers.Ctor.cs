using System.Collections.Generic;
using ZenreVex.Model;

namespace ZenreVex.Config {
	public partial class ConfigColorMarkers
	{
		/// <summary>No markers yet: Default() or the file fills them (a list saved empty is written as nothing and reads back as this).</summary>
		public ConfigColorMarkers()
		{
			ColorMarkers = new List<ColorMarker>();
		}
	}
}
