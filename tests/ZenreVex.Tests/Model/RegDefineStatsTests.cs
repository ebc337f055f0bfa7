using ZenreVex.DataModel;
using Xunit;

namespace ZenreVex.Tests.Model
{
	public class RegDefineStatsTests
	{
		[Fact]
		public void VpipAndPfrComeFromTheHandCounts()
		{
			var stats = new RegDefineStats { Hands = 50, HandsVpip = 14, HandsPfr = 9 };

			Assert.Equal(28, stats.Vpip, 6);
			Assert.Equal(18, stats.Pfr, 6);
		}

		[Fact]
		public void APlayerWithoutHandsCountsAsPlayingEveryHand()
		{
			var stats = new RegDefineStats();

			Assert.Equal(100, stats.Vpip);
			Assert.Equal(100, stats.Pfr);
		}
	}
}
