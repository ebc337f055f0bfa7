using ZenreVex.Poker.Entities;

namespace ZenreVex.DataView.Services
{
	public partial class WeightedPreflopCell
	{
		public WeightedPreflopCell()
		{
		}

		public WeightedPreflopCell(PreflopRangeCellHoldem cell, double weight)
		{
			Cell = cell;
			Weight = weight;
		}
	}
}
