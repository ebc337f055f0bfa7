using System.Collections.Generic;
using System.Linq;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
	public partial class StreetFilterOptions
	{
		public StreetFilterOptions()
		{
			ActionRows = new List<ActionRow>();
		}

		public StreetFilterOptions(Streets street)
			: this()
		{
			Street = street;
		}

		/// <summary>One row of actions on the street.</summary>
		public StreetFilterOptions(Streets street, List<ActionInFilter> actions)
			: this(street)
		{
			ActionRows.Add(new ActionRow(actions.ToArray()));
		}

		/// <summary>Alternative rows of actions on the street.</summary>
		public StreetFilterOptions(Streets street, params List<ActionInFilter>[] actionRows)
			: this(street)
		{
			ActionRows.AddRange(actionRows.Select(x => new ActionRow(x.ToArray())));
		}
	}
}
