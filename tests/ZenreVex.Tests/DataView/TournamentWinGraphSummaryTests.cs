using ZenreVex.DataView;
using Xunit;

namespace ZenreVex.Tests.DataView
{
	public class TournamentWinGraphSummaryTests
	{
		[Fact]
		public void RoiIsTheAverageOfEachTournamentsReturn()
		{
			var summary = new TournamentWinGraphSummary();
			summary.IncrementWinnings(30, 10);
			summary.IncrementWinnings(0, 10);

			Assert.Equal(2, summary.TournamentsCount);
			Assert.Equal(10, summary.NetWon, 6);
			Assert.Equal(50, summary.RoiInPercents, 6);
		}

		[Fact]
		public void AFreerollCountsButLeavesTheRoiAlone()
		{
			var summary = new TournamentWinGraphSummary();
			summary.IncrementWinnings(20, 10);
			summary.IncrementWinnings(5, 0);

			Assert.Equal(2, summary.TournamentsCount);
			Assert.Equal(100, summary.RoiInPercents, 6);
			Assert.Equal(15, summary.NetWon, 6);
		}

		[Fact]
		public void AFreerollBeforeAPaidTournamentLeavesTheRoiAlone()
		{
			var summary = new TournamentWinGraphSummary();
			summary.IncrementWinnings(5, 0);
			summary.IncrementWinnings(20, 10);

			Assert.Equal(100, summary.RoiInPercents, 6);
		}
	}
}
