using System;
using System.IO;
using Common;
using Xunit;
using ZenreVex.Database;

namespace ZenreVex.Tests.Config
{
	/// <summary>SwitchDatabase.exe, started by the config's database pages in its two argument forms, saves the chosen
	/// database into ConfigDbServer, which the program loads at its next start.</summary>
	public class SwitchDatabaseTests : IDisposable
	{
		private readonly string _directory = Path.Combine(Path.GetTempPath(), "zenrevex-switchdb-" + Guid.NewGuid().ToString("N"));
		private readonly string _configDirectory = SingleFileObject<ConfigDbServer>.ConfigDirectory;

		public SwitchDatabaseTests()
		{
			SingleFileObject<ConfigDbServer>.ConfigDirectory = _directory;
		}

		public void Dispose()
		{
			SingleFileObject<ConfigDbServer>.ConfigDirectory = _configDirectory;
			if (Directory.Exists(_directory))
				Directory.Delete(_directory, true);
		}

		[Fact]
		public void SerializedConfigOfTheDatabasesPageIsLoadedAtTheNextStart()
		{
			var chosen = new ConfigDbServer();
			chosen.IsUsingCustomServer = false;
			chosen.BundledServerDatabaseName = "other";
			chosen.CustomServerConnection = new ServerConnection { Host = "db.example", Port = 5433 };

			SwitchDatabase.Program.SaveChosenDatabase(new[] { ProtoHelper.SerializeToString(chosen) });

			ConfigDbServer loaded = new ConfigDbServer().Load();
			Assert.False(loaded.IsUsingCustomServer);
			Assert.Equal("other", loaded.DatabaseName);
			Assert.Equal("db.example", loaded.CustomServerConnection.Host);
			Assert.Equal(5433, loaded.CustomServerConnection.Port);
		}

		[Fact]
		public void ServerAndDatabaseOfTheDatabasePageAreLoadedAtTheNextStart()
		{
			SwitchDatabase.Program.SaveChosenDatabase(new[] { "db.example", "5433", "me", "secret", "mine" });

			ConfigDbServer loaded = new ConfigDbServer().Load();
			Assert.True(loaded.IsUsingCustomServer);
			Assert.Equal("mine", loaded.DatabaseName);
			Assert.Equal(new ServerConnection { Host = "db.example", Port = 5433, User = "me", Password = "secret" }, loaded.ServerConnection);

			// the bundled server's host and port: its database, the custom server kept for the databases page
			SwitchDatabase.Program.SaveChosenDatabase(new[] { "localhost", "5432", "postgres", "", "second" });

			loaded = new ConfigDbServer().Load();
			Assert.False(loaded.IsUsingCustomServer);
			Assert.Equal("second", loaded.DatabaseName);
			Assert.Equal("mine", loaded.CustomServerDatabaseName);
		}
	}
}
