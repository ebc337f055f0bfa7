using Range = ZenreVex.Common.Range;

namespace ZenreVex.Poker
{
	public partial class GameType
	{
		/// <summary>
		/// Any hold'em cash game, no limit or pot limit, of 2 to 10 players at any big blind: the game types of the
		/// configuration (ConfigGameTypes.Default) and GameType.Empty say only where they differ from it.
		/// </summary>
		public GameType()
		{
			IsHoldem = true;
			IsCash = true;
			IsNoLimitOrPotLimit = true;
			PlayersInHandRange = new Range(2, 10);
			BBAmountRange = Range.ZeroToInf;
		}
	}
}
