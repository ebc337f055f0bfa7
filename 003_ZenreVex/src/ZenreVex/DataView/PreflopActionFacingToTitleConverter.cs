/*
 * Gives the base resource converter the preflop facing-action short forms as its source.
 */
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public class PreflopActionFacingToTitleConverter : global::Common.ObjectToConfigResourceConverter<Properties.Poker>
	{
		public PreflopActionFacingToTitleConverter() : base(x => x.Preflop_Actions_facing_short_forms)
		{
		}
	}
}
