using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Model
{
	public partial class ActionRow
	{
		public ActionRow()
		{
			Actions = new List<ActionInFilter>();
		}

		public ActionRow(params ActionInFilter[] actions)
		{
			Actions = actions.ToList();
		}
	}
}
