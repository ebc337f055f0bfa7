using Range = ZenreVex.Common.Range;

namespace ZenreVex.Model
{
	public partial class StreetDetails
	{
		/// <summary>No condition on the street: 2-10 players and any pot (what IsDefault checks).</summary>
		public StreetDetails()
		{
			InitialPlayersCountRange = new Range(2, 10);
			InitialPotRange = Range.ZeroToInf;
		}
	}
}
