using System.Collections.Generic;
using ZenreVex.Config;

namespace ZenreVex.Model
{
	public partial class Filter
	{
		/// <summary>A filter of no conditions, as the factory creates a new one: no actions, any hand, no groups, the bet sizings of the config.</summary>
		public Filter()
		{
			Streets = new List<StreetFilterOptions>();
			GroupsIds = new List<int>();
			BoardGroupsIds = new List<int>();
			HandStregth = new HandStrengthFilter();
			HandOptions = new Dictionary<HandOptionParameters, double>();
			BetSizing = new ConfigBetSizing { BetSizingOptions = new List<BetSizingOption>() };
		}
	}
}
