using System.Collections.Generic;

namespace ZenreVex.Model
{
	public partial class StatPage
	{
		/// <summary>A page with no items yet (the editor's new tabs and mass clones); protobuf fills what was saved.</summary>
		public StatPage()
		{
			StatPageItems = new List<StatPageItem>();
		}
	}
}
