using System.Collections.Generic;

namespace ZenreVex.DataModel
{
	public partial class PlayerWinningsSummary
	{
		public PlayerWinningsSummary()
		{
			CashWinData = new PlayerStatisticsWinData();
			TournamentsWinData = new TournamentsWinData();
		}
	}

	public partial class PlayerTournamentSummaries
	{
		public PlayerTournamentSummaries()
		{
			Summaries = new Dictionary<int, PlayerTournamentSummary>();
		}
	}
}
