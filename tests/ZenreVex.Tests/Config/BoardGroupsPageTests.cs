using System;
using System.IO;
using System.Linq;
using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.Tests.Config
{
	/// <summary>The config window's board groups page (ConfigBoardGroupsViewModel under ConfigStreetGroupsView), in a temporary directory.</summary>
	public class BoardGroupsPageTests : IDisposable
	{
		private readonly string _directory = Path.Combine(Path.GetTempPath(), "zenrevex-boardgroups-" + Guid.NewGuid().ToString("N"));
		private readonly Repository<FilterGroup> _groups;

		public BoardGroupsPageTests()
		{
			SingleFileObject<ConfigBoardGroups>.ConfigDirectory = _directory;
			Workflow.RegisterInstance(new Repository<Filter>(null, _directory, ".flt", null));
			_groups = new Repository<FilterGroup>(null, _directory, ".fgr", null);
			Workflow.RegisterInstance(_groups);
		}

		public void Dispose()
		{
			if (Directory.Exists(_directory))
				Directory.Delete(_directory, true);
		}

		/// <summary>Groups taken from the page's available groups into the flop and river lists are saved per street, as the
		/// window's Save (SaveIfChanged) writes them; a filter without board groups of its own reads them there.</summary>
		[Fact]
		public void GroupsAddedFromTheAvailableOnesAreSavedPerStreet()
		{
			_groups.AddObject(new FilterGroup { Id = 7, Name = "Paired board", Abbreviation = "PB" });
			var page = new ConfigBoardGroupsViewModel(new ConfigBoardGroups().Load());

			var chosen = page.AvailableGroups.Items.ToList();
			page.FlopGroups.AddItemsCommand.Execute(chosen);
			page.RiverGroups.AddItemsCommand.Execute(chosen);
			Assert.True(page.SaveIfChanged());

			ConfigBoardGroups loaded = new ConfigBoardGroups().Load();
			Assert.Equal(new[] { 7 }, loaded.FlopGroups);
			Assert.Empty(loaded.TurnGroups);
			Assert.Equal(new[] { 7 }, loaded.RiverGroups);
		}
	}
}
