using System;
using System.IO;
using Common;
using Xunit;
using ZenreVex.Config;

namespace ZenreVex.Tests
{
	/// <summary>The config pages' view models (ConfigViewModelBase) writing their settings into their SingleFileObject.</summary>
	public class ConfigPageTests : IDisposable
	{
		private readonly string _directory = Path.Combine(Path.GetTempPath(), "zenrevex-configpage-" + Guid.NewGuid().ToString("N"));

		public ConfigPageTests()
		{
			SingleFileObject<ConfigLogging>.ConfigDirectory = _directory;
			SingleFileObject<ConfigHudGeneral>.ConfigDirectory = _directory;
		}

		public void Dispose()
		{
			if (Directory.Exists(_directory))
				Directory.Delete(_directory, true);
		}

		[Fact]
		public void PageSettingIsSavedOnlyWhenChangedAndLoadedBack()
		{
			var page = new ConfigLogginViewModel(new ConfigLogging().Load());

			Assert.False(page.SaveIfChanged());
			Assert.False(File.Exists(new ConfigLogging().Path));

			page.EnableDatabaseLogging = true;
			Assert.True(page.SaveIfChanged());

			ConfigLogging loaded = new ConfigLogging().Load();
			Assert.True(loaded.EnableDatabaseLogging);
			Assert.False(loaded.EnableHudLogging);
			Assert.False(new ConfigLogginViewModel(loaded).SaveIfChanged());
		}

		[Fact]
		public void ResetToDefaultClearsThePageUntilSaved()
		{
			ConfigLogging saved = new ConfigLogging().Load();
			saved.EnableHudLogging = true;
			saved.Save();

			var page = new ConfigLogginViewModel(new ConfigLogging().Load());
			page.ResetToDefault();

			Assert.False(page.EnableHudLogging);
			Assert.True(new ConfigLogging().Load().EnableHudLogging);
		}

		[Fact]
		public void HudGapBelowTheMinimumIsRaisedToIt()
		{
			var page = new ConfigHudGeneralViewModel(new ConfigHudGeneral().Load());
			page.GapBetweenStatsX = 0;
			page.GapBetweenStatsY = 0.5;
			page.SaveIfChanged();

			ConfigHudGeneral loaded = new ConfigHudGeneral().Load();
			Assert.Equal(1.0, loaded.GapBetweenStatsX);
			Assert.Equal(ConfigHudGeneral.MinGapBetweenStatsY, loaded.GapBetweenStatsY);
		}
	}
}
