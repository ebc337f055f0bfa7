using System;
using System.IO;
using Common;
using Xunit;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.Tests
{
	/// <summary>Events published through Workflow.EventAggregator reach the subscribers the program registers.</summary>
	public class EventAggregatorTests : IDisposable
	{
		private readonly string _directory = Path.Combine(Path.GetTempPath(), "zenrevex-config-" + Guid.NewGuid().ToString("N"));

		public EventAggregatorTests()
		{
			SingleFileObject<ConfigStatsBuilding>.ConfigDirectory = _directory;
		}

		public void Dispose()
		{
			if (Directory.Exists(_directory))
				Directory.Delete(_directory, true);
		}

		[Fact]
		public void SavedConfigDropsTheFilterProxiesBuiltFromIt()
		{
			// ModelModule registers this provider; it subscribes to the configs its proxies are built from
			var provider = new FilterCheckProxyProvider();
			provider.Proxies.Add(1, new ObjectReference<FilterCheckProxy>(new FilterCheckProxy()));

			ConfigStatsBuilding config = new ConfigStatsBuilding().Load();
			config.AutoHeroIsFishOr1RegLeft = true;
			config.Save();

			Assert.Empty(provider.Proxies);
		}
	}
}
