using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Poker
{
	public class HandEvaluationTests
	{
		private static List<double> EquityOnBoard(string board, params string[] pockets)
		{
			return AllinEvHelper.CalculateAllinEquity(pockets.Select(x => new PocketCards(x)).ToList(), board);
		}

		[Fact]
		public void OnTheRiverTheBetterHandTakesAllTheEquity()
		{
			// a flush (8h9h with 6h Th Jh) beats the straight 7-J that both hands make
			Assert.Equal(new List<double> { 100, 0 }, EquityOnBoard("6h7dThJh2c", "8h9h", "8c9c"));
		}

		[Fact]
		public void SamePairIsDecidedByTheKicker()
		{
			Assert.Equal(new List<double> { 0, 100 }, EquityOnBoard("Ac7d4h2s9c", "AsQc", "AhKd"));
		}

		[Fact]
		public void EqualHandsSplitThePot()
		{
			// both play A-K-Q-J-8
			Assert.Equal(new List<double> { 50, 50 }, EquityOnBoard("2c5d8hJsQc", "AhKd", "AsKc"));
		}

		[Fact]
		public void PreflopEquityIsEstimatedOverRandomBoards()
		{
			List<double> equity = EquityOnBoard(null, "AhAd", "KsKc");

			Assert.Equal(100, equity.Sum(), 6);
			Assert.InRange(equity[0], 78, 85);
		}
	}
}
