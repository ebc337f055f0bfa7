/*
 * Pairs a holdem preflop range cell with a numeric weight.
 */
using ZenreVex.Poker.Entities;

namespace ZenreVex.DataView.Services
{
	public partial class WeightedPreflopCell
	{
		public double Weight;
		public PreflopRangeCellHoldem Cell;
	}
}
