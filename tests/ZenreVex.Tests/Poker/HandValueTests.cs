using System.Linq;
using Xunit;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Poker
{
	/// <summary>The hand value the hand strength filters test a player's cards against (HandStrengthAnalyzer asks HandValueEvaluator).</summary>
	public class HandValueTests
	{
		private static HandValues ValueOf(string pocket, string board, Streets street)
		{
			var cards = Enumerable.Range(0, board.Length / 2).Select(i => new Card(board.Substring(2 * i, 2))).ToList();
			return HandValueEvaluator.GetHandValueMask(new PocketCards(pocket).ListCards, new Board(cards), street);
		}

		[Theory]
		[InlineData("AhKd", "Ac7d2s", Streets.Flop, HandValues.TopPair | HandValues.TopPairTopKicker)]
		[InlineData("AhQd", "Ac7d2s", Streets.Flop, HandValues.TopPair | HandValues.TopPairSecondKicker)]
		[InlineData("7h7c", "Ac7d2s", Streets.Flop, HandValues.Set)]
		[InlineData("8h7s", "7c7d2sKh", Streets.Turn, HandValues.Trips)]
		[InlineData("Kh9h", "Qh7h2s", Streets.Flop, HandValues.Air | HandValues.Khigh | HandValues.AirWithOneOvercard | HandValues.FlushDraw)]
		[InlineData("9h8c", "Tc7d6s2hKd", Streets.River, HandValues.Straight)]
		public void HandsGetTheirKnownValues(string pocket, string board, Streets street, HandValues expected)
		{
			Assert.Equal(expected, ValueOf(pocket, board, street));
		}

		[Fact]
		public void KingQueenOnJackAceNineIsAGutshotOnly()
		{
			var value = ValueOf("KhQd", "JcAs9d", Streets.Flop);

			Assert.True(value.HasFlag(HandValues.Gutshot));
			Assert.False(value.HasFlag(HandValues.StraightDraw));
		}

		[Fact]
		public void AStreetNotDealtYetHasNoValue()
		{
			Assert.Equal(HandValues.None, ValueOf("AhKd", "Ac7d2s", Streets.Turn));
		}
	}
}
