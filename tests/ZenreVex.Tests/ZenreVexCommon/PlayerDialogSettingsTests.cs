using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Tests.ZenreVexCommon
{
	/// <summary>The players last chosen in a player dialog, kept in ConfigPlayerDialog's file.</summary>
	public class PlayerDialogSettingsTests : IDisposable
	{
		private readonly string _directory = Path.Combine(Path.GetTempPath(), "zenrevex-config-" + Guid.NewGuid().ToString("N"));

		public PlayerDialogSettingsTests()
		{
			SingleFileObject<ConfigPlayerDialog>.ConfigDirectory = _directory;
		}

		public void Dispose()
		{
			if (Directory.Exists(_directory))
				Directory.Delete(_directory, true);
		}

		private static NicknameRoom Player(int i) => new NicknameRoom("player" + i, Rooms.PokerStars);

		[Fact]
		public void LastSelectedPlayersAreKeptNewestFirstWithoutRepeatsUpToTheLimit()
		{
			ConfigPlayerDialog config = new ConfigPlayerDialog().Load();
			for (int i = 0; i <= ConfigPlayerDialog.MaxPlayersToKeep; i++)
				config.OnPlayerSelected(Player(i));

			Assert.False(config.OnPlayerSelected(Player(ConfigPlayerDialog.MaxPlayersToKeep)));
			Assert.True(config.OnPlayerSelected(Player(5)));
			config.Save();

			ConfigPlayerDialog loaded = new ConfigPlayerDialog().Load();
			Assert.Equal(ConfigPlayerDialog.MaxPlayersToKeep, loaded.LastSelectedPlayers.Count);
			Assert.Equal(new[] { Player(5), Player(10), Player(9) }, loaded.LastSelectedPlayers.Take(3));
			Assert.DoesNotContain(Player(0), loaded.LastSelectedPlayers);
			Assert.Single(loaded.LastSelectedPlayers, Player(5));
		}

		[Fact]
		public void EachPlayerChosenIsToldToTheOpenPlayerDialogs()
		{
			// every PlayerDialogViewModel subscribes to refresh its last players
			ConfigPlayerDialog config = new ConfigPlayerDialog().Load();
			var told = new List<object>();
			config.OnSelectedEntityAction += told.Add;

			config.OnPlayerSelected(Player(1));
			config.OnPlayerSelected(Player(1));

			Assert.Equal(new object[] { Player(1), Player(1) }, told);
		}
	}
}
