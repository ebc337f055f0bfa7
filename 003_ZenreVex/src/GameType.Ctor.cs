using Range = ZenreVex.Common.Range;

namespace ZenreVex.Poker
{
	public partial class GameType
	{
		/// <summary>
		/// A hold'em no limit/pot limit cash game of any table size and stakes: what the callers don't set
		/// (GameType.Empty and the default game types of ConfigGameTypes turn these off where they differ).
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
