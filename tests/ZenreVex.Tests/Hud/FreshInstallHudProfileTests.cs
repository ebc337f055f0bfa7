using System;
using System.IO;
using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Hud
{
	/// <summary>
	/// A fresh install's HUD profiles, as ModelModule loads them: there is no profiles' folder yet, so none is loaded and
	/// the folder is made for the HUD editor's save. The game types chose no profile (none was loaded when they were
	/// made), so each takes the first profile the user makes: the one the auto import's prepared filters and the
	/// table's HUD (HudDataHelper) read through ProfilesForGametypeProvider.
	/// </summary>
	public class FreshInstallHudProfileTests : IDisposable
	{
		private readonly string _directory = Path.Combine(Path.GetTempPath(), "zenrevex-fresh-" + Guid.NewGuid().ToString("N"));

		public FreshInstallHudProfileTests()
		{
			SingleFileObject<ConfigGameTypes>.ConfigDirectory = _directory;
			Workflow.RegisterInstance(new Repository<PopupProfile>(null, _directory, PathsProvider.PopupProfileExtension, null));
		}

		public void Dispose()
		{
			if (Directory.Exists(_directory))
				Directory.Delete(_directory, true);
		}

		[Fact]
		public void GameTypeTakesTheFirstHudProfileMadeAfterAFreshStart()
		{
			string folder = Path.Combine(_directory, "Hud profiles");
			var huds = new Repository<HudProfile>(new SaveLoadObjectProto(), folder, PathsProvider.HudProfileExtenion, _directory).Load(false);
			Workflow.RegisterInstance(huds);
			Assert.Empty(huds.ListObjects);
			Assert.True(Directory.Exists(folder));

			GameType cash = ConfigGameTypes.I.GameTypes[0].GameType;
			var provider = new ProfilesForGametypeProvider();
			Assert.Equal(0, provider.GetHudProfile(cash).Id);

			// the HUD editor's new profile, added as Factory.CreateObject adds it (writing its file needs WPF's types)
			var made = new HudProfile { Id = 270007, Name = "My HUD" };
			huds.AddObject(made);
			Assert.Same(made, provider.GetHudProfile(cash));
		}
	}
}
