using System;
using ZenreVex.Hud;
using ZenreVex.Poker;
using Xunit;

namespace ZenreVex.Tests.Hud
{
	public class SideSoftwareTests
	{
		[Fact]
		public void TableToolsBelongToTheirRooms()
		{
			Assert.Equal(Rooms.PokerStars, SideSoftware.TableOptimizer.ToRoom());
			Assert.Equal(Rooms.Pacific, SideSoftware.PacificCaption2.ToRoom());
			Assert.Equal(Rooms.Microgaming, SideSoftware.MPNTools.ToRoom());
			Assert.Equal("888C", SideSoftware.PacificCaption2.ToAbbr());
		}

		[Fact]
		public void FullTiltCaptionIsACaptionWithoutARoom()
		{
			Assert.True(SideSoftware.FullTiltCaption.IsCaption());
			Assert.False(SideSoftware.FullTiltCaption.IsPacific());
			Assert.Throws<NotImplementedException>(() => SideSoftware.FullTiltCaption.ToRoom());
		}
	}
}
