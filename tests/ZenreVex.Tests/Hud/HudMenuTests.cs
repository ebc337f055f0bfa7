using System;
using System.IO;
using System.Linq;
using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Hud;
using ZenreVex.Model;

namespace ZenreVex.Tests.Hud
{
	/// <summary>The HUD's menu on a table: the profile and the game type chosen in it are handed to the table's HUD.</summary>
	public class HudMenuTests : IDisposable
	{
		private readonly string _directory = Path.Combine(Path.GetTempPath(), "zenrevex-hudmenu-" + Guid.NewGuid().ToString("N"));

		public HudMenuTests()
		{
			SingleFileObject<ConfigGameTypes>.ConfigDirectory = _directory;
			SingleFileObject<ConfigHudGeneral>.ConfigDirectory = _directory;
			var huds = new Repository<HudProfile>(null, _directory, ".hud", null);
			huds.AddObjectIfNotExists(new HudProfile { Id = 1, Name = "Cash" });
			huds.AddObjectIfNotExists(new HudProfile { Id = 2, Name = "Tourney" });
			Workflow.RegisterInstance(huds);
		}

		public void Dispose()
		{
			if (Directory.Exists(_directory))
				Directory.Delete(_directory, true);
		}

		/// <summary>The table's HUD (TableHudManager) as the menu tells it.</summary>
		private class Table : ISwitchProfileDialogObserver
		{
			public (GameTypeOption, int)? ProfileSwitched, GameTypeSwitched;

			public void OnProfileSwitched(GameTypeOption gameType, int profileId) => ProfileSwitched = (gameType, profileId);

			public void OnGameTypeSwitched(GameTypeOption gameType, int profileId) => GameTypeSwitched = (gameType, profileId);
		}

		[Fact]
		public void ProfileAndGameTypeChosenInTheMenuAreHandedToTheTable()
		{
			var gameTypes = ConfigGameTypes.I.GameTypes;
			var table = new Table();
			var dialog = new HudMenuViewModel(gameTypes[0], 1, table, 0).SwitchDialog;

			Assert.False(dialog.SwitchProfileCommand.CanExecute(dialog.Profile));
			dialog.SwitchProfileCommand.Execute(dialog.AvailableProfiles.Single(x => x.Id == 2));
			Assert.Equal((gameTypes[0], 2), table.ProfileSwitched);

			Assert.False(dialog.SwitchGameTypeCommand.CanExecute(gameTypes[0]));
			dialog.SwitchGameTypeCommand.Execute(gameTypes[1]);
			Assert.Equal((gameTypes[1], 2), table.GameTypeSwitched);
		}

		[Fact]
		public void GameTypeIsSwitchedWithTheFreshInstallsFallbackProfile()
		{
			var gameTypes = ConfigGameTypes.I.GameTypes;
			var table = new Table();
			// the HUD's profile where none is made yet (ProfilesForGametypeProvider's new HudProfile()): in no repository
			var dialog = new HudMenuViewModel(gameTypes[0], new HudProfile().Id, table, 0).SwitchDialog;

			dialog.SwitchGameTypeCommand.Execute(gameTypes[1]);
			Assert.Equal((gameTypes[1], 0), table.GameTypeSwitched);
		}
	}
}
