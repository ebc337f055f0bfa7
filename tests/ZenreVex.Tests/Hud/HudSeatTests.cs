using ZenreVex.Hud;
using ZenreVex.Hud.Helpers;
using Xunit;

namespace ZenreVex.Tests.Hud
{
	public class HudSeatTests
	{
		[Fact]
		public void SeatOffsetWrapsRoundTheTable()
		{
			Assert.Equal(3, SeatNmbHelper.Offset(5, 6, 2));
			Assert.Equal(5, SeatNmbHelper.Offset(1, 6, 2));
			Assert.Equal(2, SeatNmbHelper.Offset(5, 6, -3));
			Assert.Equal(6, SeatNmbHelper.Offset(6, 6, 6));
		}

		[Fact]
		public void DynamicMessagesAreNumberedPerTable()
		{
			Assert.Equal(1, DynamicMessagesIndexManager.GetIndexOnTable(70001));
			Assert.Equal(2, DynamicMessagesIndexManager.GetIndexOnTable(70001));
			Assert.Equal(1, DynamicMessagesIndexManager.GetIndexOnTable(70002));
			Assert.Equal(3, DynamicMessagesIndexManager.GetIndexOnTable(70001));
		}
	}
}
