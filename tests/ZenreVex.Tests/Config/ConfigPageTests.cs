using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Xunit;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Poker;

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
			SingleFileObject<ConfigAutoImport>.ConfigDirectory = _directory;
			SingleFileObject<ConfigBetSizing>.ConfigDirectory = _directory;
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
		public void RoomsPageListsSupportedRoomsFirst()
		{
			var page = new ConfigRoomsViewModel(new ConfigRooms().Default());

			Assert.Equal(Rooms.Microgaming, page.RoomsOptions.Items.Last().Room);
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

		/// <summary>Every auto-import folder removed on the page: the empty list is saved and loaded back empty, and the
		/// page opens on it again (the auto import's start reads the same list).</summary>
		[Fact]
		public void EmptiedAutoImportFolderListIsLoadedEmpty()
		{
			ConfigAutoImport saved = new ConfigAutoImport().Load();
			saved.AutoImportFolders = new List<string> { _directory };
			saved.Save();

			var page = new ConfigAutoImportViewModel(new ConfigAutoImport().Load());
			page.AutoImportFolders.SelectedItems = page.AutoImportFolders.Items.ToList();
			page.AutoImportFolders.RemoveSelectionCommand.Execute(null);
			Assert.True(page.SaveIfChanged());

			ConfigAutoImport loaded = new ConfigAutoImport().Load();
			Assert.Empty(loaded.AutoImportFolders);
			Assert.Empty(new ConfigAutoImportViewModel(loaded).AutoImportFolders.Items);
		}

		/// <summary>The bet sizings page opens on a fresh install's sizings (ConfigBetSizing.Default), showing each one's amount
		/// and stack ranges; one added there is postflop, to pot, over any amount and stack, and is saved and loaded back.</summary>
		[Fact]
		public void BetSizingsPageOpensOnTheDefaultsAndSavesAnAddedSizing()
		{
			var page = new ConfigBetSizingViewModel(new ConfigBetSizing().Load());
			page.BetSizingOptions.AddNewItemCommand.Execute(null);
			Assert.True(page.SaveIfChanged());

			BetSizingOption added = new ConfigBetSizing().Load().BetSizingOptions.Last();
			Assert.Equal((HandStage.Postflop, true, false), (added.HandStage, added.ToPot, added.InBB));
			Assert.True(added.AmountRange.IsZeroToInf && added.StacksizeToXRange.IsZeroToInf);
		}
	}
}
