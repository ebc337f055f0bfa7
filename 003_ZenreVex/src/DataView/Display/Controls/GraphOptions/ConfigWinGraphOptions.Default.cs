using Common;

namespace ZenreVex.DataView
{
	public partial class ConfigWinGraphOptions : IHasDefault<ConfigWinGraphOptions>
	{
		/// <summary>
		/// The options before any were saved: every line shown (as the graph's lines are by default), cash graphs in big blinds, tournament graphs in chips.
		/// </summary>
		public ConfigWinGraphOptions Default()
		{
			return new ConfigWinGraphOptions
			{
				CashOptions = new WinGraphOptions { IsNetWonShown = true, IsAllinEvShown = true, IsWonAtSdShown = true, IsWonWithoutSdShown = true, AmountUnits = AmountUnits.BigBlind },
				TournamentOptions = new WinGraphOptions { IsNetWonShown = true, IsAllinEvShown = true, IsWonAtSdShown = true, IsWonWithoutSdShown = true, AmountUnits = AmountUnits.Chip }
			};
		}
	}
}
