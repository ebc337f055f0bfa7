using System.Linq;
using Xunit;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Poker
{
	/// <summary>The board texture the board filters test, street by street (HandStrengthAnalyzer asks BoardToMaskConverter).</summary>
	public class BoardTextureTests
	{
		[Fact]
		public void AnAceCountsLowForTheRowsOfABoard()
		{
			var board = new Board(Enumerable.Range(0, 5).Select(i => new Card("Ah5d4h3c9s".Substring(2 * i, 2))).ToList());

			Assert.Equal(FlopBoard.HighCardA | FlopBoard.SecondCard72 | FlopBoard.ThirdCard72 | FlopBoard.ExactlyTwoCardsOfOneSuit
				| FlopBoard.AnyTwoCardsAreConnected, BoardToMaskConverter.GetFlopMask(board));
			Assert.Equal(TurnBoard.HighCardA | TurnBoard.SecondCard72 | TurnBoard.TurnCard72 | TurnBoard.AllFourCardsInRowWithGap
				| TurnBoard.AtLeast2CardsWith1Gap, BoardToMaskConverter.GetTurnMask(board));
			Assert.Equal(RiverBoard.HighCardA | RiverBoard.SecondCard9 | RiverBoard.RiverCard9 | RiverBoard.FourCardInRowWith1Gap,
				BoardToMaskConverter.GetRiverMask(board));
		}
	}
}
