using Range = ZenreVex.Common.Range;

namespace ZenreVex.Poker
{
	public partial class GameType
	{
		/// <summary>
		/// Any cash hold'em game, no limit or pot limit, of 2 to 10 players at any blinds: the callers set only what
		/// differs (GameType.Empty clears IsHoldem, a tourney type clears IsCash, a limit type IsNoLimitOrPotLimit).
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
