using ZenreVex.DataView;
using Xunit;

namespace ZenreVex.Tests.DataView
{
	public class ReportFilterViewModelsTests
	{
		[Fact]
		public void TheTournamentFilterIsMadeAsTheReportsFilterMakesItAndReportsItsRangesChanges()
		{
			// as ReportFilterViewModel.SetModel makes it (the hand data filter beside it takes a WPF type here)
			var tournament = new TournamentInfoFilterViewModel(new TournamentInfoFilter(), null, true, null);
			TournamentInfoFilter changed = null;
			tournament.FilterChanged += x => changed = x;

			tournament.TableSize.Right = 6;

			Assert.Equal(6, changed.TableSize.Right);
		}
	}
}
