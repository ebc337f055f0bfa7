using Range = ZenreVex.Common.Range;

namespace ZenreVex.Poker
{
	public partial class GameType
	{
		/// <summary>
		/// Any NL/PL hold'em cash game of 2-10 players and any blinds; the game types of ConfigGameTypes.Default and
		/// GameType.Empty set only what differs from this.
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
