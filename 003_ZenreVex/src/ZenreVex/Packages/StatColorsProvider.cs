/*
 * Plain data holders that map poker positions and streets to stat font policies, plus one common
 * policy; each policy holds three font options.
 */
using System.Collections.Generic;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Packages
{
	public class StatColorsProvider
	{
		public Dictionary<Positions, StatFontPolicy> PositionFontPolicies;
		public Dictionary<Streets, StatFontPolicy> StreetFontPolicies;
		public StatFontPolicy CommonFontPolicy;
	}

	public class StatFontPolicy
	{
		public FontOptions Primary;
		public FontOptions Usual;
		public FontOptions Secondary;
	}
}
