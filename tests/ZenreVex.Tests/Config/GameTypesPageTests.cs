using System;
using System.IO;
using System.Linq;
using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Config
{
	/// <summary>The game types page (ConfigGameTypesViewModel) over its SingleFileObject, in a temporary directory.</summary>
	public class GameTypesPageTests : IDisposable
	{
		private readonly string _directory = Path.Combine(Path.GetTempPath(), "zenrevex-gametypes-" + Guid.NewGuid().ToString("N"));

		public GameTypesPageTests()
		{
			SingleFileObject<ConfigGameTypes>.ConfigDirectory = _directory;
			// The page offers the loaded popup and HUD profiles; none are loaded here.
			Workflow.RegisterInstance(new Repository<PopupProfile>(null, _directory, ".popup", null));
			Workflow.RegisterInstance(new Repository<HudProfile>(null, _directory, ".hud", null));
		}

		public void Dispose()
		{
			if (Directory.Exists(_directory))
				Directory.Delete(_directory, true);
		}

		[Fact]
		public void GameTypeAddedOnThePageIsSavedUnlessItRepeatsAnother()
		{
			var page = new ConfigGameTypesViewModel(new ConfigGameTypes().Load());
			page.GameTypes.OnAddNewItemExecute();
			page.GameTypes.Items.Last().Name = "NL Cash 6 max";
			page.GameTypes.Items.Last().GameType.PlayersInHandRange.Left = 6;
			page.GameTypes.Items.Last().GameType.PlayersInHandRange.Right = 6;
			page.GameTypes.OnAddNewItemExecute();
			page.GameTypes.Items.Last().GameType.PlayersInHandRange.Left = 3;
			page.SaveIfChanged();

			var loaded = new ConfigGameTypes().Load();
			Assert.Equal(new[] { "NL Cash 3-10 max", "Tourney 3-10 max", "Cap 3-10 max", "Limit 3-10 max", "NL Cash HU",
				"Tourney HU", "Cap HU", "Limit HU", "NL Cash 6 max" }, loaded.GameTypes.Select(x => x.Name));
			Assert.Equal(6, loaded.GameTypes.Last().GameType.PlayersInHandRange.Left);
		}

		[Fact]
		public void EveryGameTypeRemovedOnThePageIsReadBackAsNone()
		{
			var page = new ConfigGameTypesViewModel(new ConfigGameTypes().Load());
			foreach (var gameType in page.GameTypes.Items.ToList())
				page.GameTypes.RemoveItem(gameType);
			page.SaveIfChanged();

			// protobuf writes nothing for an empty list: what the program loads at its next start
			var loaded = new ConfigGameTypes().Load();
			Assert.Empty(loaded.GameTypes);
			Assert.Null(loaded.FirstGameType);
			Assert.Equal(0, loaded.GetPopupProfileId(new GameType()));
		}
	}
}
