using System.Linq;

namespace ZenreVex.Model
{
	public partial class HandStrengthFilter
	{
		/// <summary>Any hand: the full preflop range of the 169 hands and an empty card (OnDes drops the range before a load).</summary>
		public HandStrengthFilter()
		{
			PreflopRange = Enumerable.Repeat(true, 169).ToArray();
			IsFullPreflopRange = true;
			Card = new HandStrengthCard();
		}
	}
}
