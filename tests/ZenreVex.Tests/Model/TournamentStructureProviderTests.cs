using ZenreVex.Poker;
using Xunit;

namespace ZenreVex.Tests.Model
{
	public class TournamentStructureProviderTests
	{
		[Fact]
		public void APaidPlaceWinsItsPartOfTheRoomsSitAndGoPool()
		{
			var sixMax = new HandTournamentInfo { TableSize = 6 };

			Assert.Equal(0.35, TournamentStructureProvider.GetPrizePercentage(Rooms.PokerStars, sixMax, 2));
			Assert.Equal(0, TournamentStructureProvider.GetPrizePercentage(Rooms.PokerStars, sixMax, 3));
		}

		[Fact]
		public void ARoomWithoutKnownStructuresPaysNothing()
		{
			var nineMax = new HandTournamentInfo { TableSize = 9 };

			Assert.Equal(0, TournamentStructureProvider.GetPrizePercentage(Rooms.Microgaming, nineMax, 1));
		}
	}
}
