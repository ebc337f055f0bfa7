using Xunit;
using ZenreVex.DataModel;
using ZenreVex.RangeResearch;

namespace ZenreVex.Tests.RangeResearch
{
	/// <summary>
	/// A report as the range research window adds it (the tree's create command makes it new) and edits it (its view's
	/// base stats): what the build reads of it (IsDefault: every player taken; HitsExceptHandsRange: a player's stats).
	/// Building it reads the players' stats through LogSessions, so the build itself runs on Windows only.
	/// </summary>
	public class RangeReportTests
	{
		[Fact]
		public void ANewReportTakesEveryPlayerUntilItsBaseStatsAreEdited()
		{
			var report = new RangeReport();
			var tight = new BaseStats { Hands = 100, VpipOpps = 100, VpipCases = 15, PfrCases = 12 };
			Assert.True(report.IsDefault());
			Assert.True(report.BaseStatsRange.HitsExceptHandsRange(tight));

			// the report's view edits its VPIP range; RangeReportViewModel saves the report's model on Changed
			var stats = new BaseStatsRangeViewModel(report.BaseStatsRange);
			int changes = 0;
			stats.Changed += x => changes++;
			stats.VpipRange.Left = 20;
			stats.GetModel();

			Assert.Equal(1, changes);
			Assert.False(report.IsDefault());
			Assert.False(report.BaseStatsRange.HitsExceptHandsRange(tight));
		}
	}
}
