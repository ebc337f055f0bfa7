using ZenreVex.Poker.Entities;

namespace ZenreVex.DataView.Services
{
	public class WeightedPreflopCell
	{
		public double Weight;
		public PreflopRangeCellHoldem Cell;
	}
}
