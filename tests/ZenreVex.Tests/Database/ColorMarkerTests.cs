using System;
using Xunit;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Database
{
	public class ColorMarkerTests
	{
		[Fact]
		public void MarkerSetForAPlayerIsKeptInTheDatabase()
		{
			ConfigDbServer config = TestDatabase.Create();
			try
			{
				var player = new NicknameRoom("maniac", Rooms.PokerStars);
				var marker = new ColorMarker { Id = Guid.NewGuid(), Color = "#FF0000", Description = "maniac" };
				var repository = new ColorMarkersRepository();
				repository.LoadAll();

				repository.Save(new PlayerColorMarker { Player = player, ColorMarker = marker });
				repository.Save(new PlayerColorMarker { Player = player, ColorMarker = new ColorMarker { Id = marker.Id, Color = "#00FF00" } });

				var reloaded = new ColorMarkersRepository();
				reloaded.LoadAll();
				Assert.Equal("#00FF00", reloaded.Get(player).ColorMarker.Color);
				Assert.Single(reloaded.Values);
				Assert.Null(reloaded.Get(new NicknameRoom("maniac", Rooms.PartyPoker)));
			}
			finally
			{
				TestDatabase.Drop(config);
			}
		}
	}
}
