using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using Xunit;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Import;
using ZenreVex.Tests.Database;

namespace ZenreVex.Tests.Import
{
	/// <summary>The Import tab's period as its ComboBox sets ImportPeriod: ConfigImport.LastMonthsToImport, then the
	/// MinDatePlayedToImport that ImportFromFilesExecute hands to ImportHelper.ImportLightFromFiles on the test server.</summary>
	public class ImportPeriodTests : IDisposable
	{
		private readonly ConfigDbServer _db = TestDatabase.Create();
		private readonly string _file = Path.GetTempFileName();
		private readonly string _configs = Directory.CreateTempSubdirectory("zenrevex-config").FullName;

		public ImportPeriodTests()
		{
			SingleFileObject<ConfigImport>.ConfigDirectory = _configs;
			SingleFileObject<ConfigHeronames>.ConfigDirectory = _configs;
		}

		public void Dispose()
		{
			ConfigImport.I.LastMonthsToImport = 0;
			File.Delete(_file);
			Directory.Delete(_configs, true);
			TestDatabase.Drop(_db);
		}

		[Fact]
		public void HandsOlderThanTheChosenPeriodAreNotStored()
		{
			// as ImportModule and DatabaseModule register them
			Workflow.RegisterInstance<IUnbuiltHandsProvider>(new UnbuiltHandsProvider());
			Workflow.RegisterInstance(new PlayersBaseStatsRepository());
			var tab = new ImportViewModel();
			tab.ImportPeriod = tab.AvailableImportPeriods[1];

			string recent = DateTime.Now.AddDays(-3).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
			var recentHand = HandParsersTests.PokerStarsHand.Select(x => x.Replace("#200000000001", "#200000000002").Replace("2020/01/15 12:30:00", recent));
			File.WriteAllText(_file, string.Join("\n", HandParsersTests.PokerStarsHand) + "\n\n\n" + string.Join("\n", recentHand) + "\n");
			var observer = new LightImportObserver();
			ImportHelper.ImportLightFromFiles(new[] { _file }, CancellationToken.None, observer, tab.MinDatePlayedToImport);

			Assert.Equal(1, new ConfigImport().Load().LastMonthsToImport);
			Assert.Equal((1, 1), (observer.HandsProcessedCount, observer.OutDatedCount));
			Assert.Equal(1, "SELECT count(*) FROM handhistory".ExecuteInt());
		}
	}
}
