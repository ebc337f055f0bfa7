using System;
using System.IO;
using Common;
using Xunit;
using ZenreVex.Config;
using ZenreVex.Import;

namespace ZenreVex.Tests
{
	/// <summary>The program's configs (SingleFileObject) saved to and loaded from their file, here a temporary one.</summary>
	public class ConfigFileTests : IDisposable
	{
		private readonly string _directory = Path.Combine(Path.GetTempPath(), "zenrevex-config-" + Guid.NewGuid().ToString("N"));

		public ConfigFileTests()
		{
			SingleFileObject<ConfigImport>.ConfigDirectory = _directory;
			SingleFileObject<ConfigCustomOptions>.ConfigDirectory = _directory;
		}

		public void Dispose()
		{
			if (Directory.Exists(_directory))
				Directory.Delete(_directory, true);
		}

		[Fact]
		public void SavedConfigIsLoadedBack()
		{
			ConfigImport config = new ConfigImport().Load();
			config.LastMonthsToImport = 7;
			config.LastImportDirectory = "hands";
			config.Save();

			ConfigImport loaded = new ConfigImport().Load();

			Assert.NotSame(config, loaded);
			Assert.Equal(7, loaded.LastMonthsToImport);
			Assert.Equal("hands", loaded.LastImportDirectory);
		}

		[Fact]
		public void DamagedConfigFileGivesNewConfigThatSaveRepairs()
		{
			var config = new ConfigImport();
			Directory.CreateDirectory(_directory);
			File.WriteAllBytes(config.Path, new byte[] { 0xFF, 0xFF, 0xFF, 0xFF });

			ConfigImport loaded = config.Load();

			Assert.Equal(0, loaded.LastMonthsToImport);
			Assert.Null(loaded.LastImportDirectory);

			loaded.LastMonthsToImport = 3;
			loaded.Save();
			Assert.Equal(3, new ConfigImport().Load().LastMonthsToImport);
		}

		[Fact]
		public void ConfigWithoutProtobufContractIsSavedAndLoadedBack()
		{
			var config = new ConfigCustomOptions().Load();
			config.IPokerAmountWonExcludesReturnedBetStartDate = new DateTime(2019, 5, 1);
			config.Save();

			ConfigCustomOptions loaded = new ConfigCustomOptions().Load();

			Assert.Equal(new DateTime(2019, 5, 1), loaded.IPokerAmountWonExcludesReturnedBetStartDate);
			Assert.Null(loaded.IPokerAmountWonExcludesReturnedBetEndDate);
		}
	}
}
