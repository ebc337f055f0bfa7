namespace ZenreVex.Poker
{
	public partial class SpecialTournamentInfo
	{
		public SpecialTournamentInfo()
		{
		}

		/// <summary>A tournament a room runs on a schedule under its own name (multi-table).</summary>
		public SpecialTournamentInfo(string name, double buyIn, double rake, Currencies currency)
		{
			Name = name;
			BuyIn = buyIn;
			Rake = rake;
			Currency = currency;
			IsMtt = true;
		}
	}
}
