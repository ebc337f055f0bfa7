using System;
using System.Collections.Generic;
using Common;
using Microsoft.Practices.Prism.Events;
using Xunit;
using ZenreVex.Database;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.Tests.Database;

namespace ZenreVex.Tests.DataView
{
	/// <summary>The quick notes settings of a note group, as the quick note menu opens them: a group with none yet
	/// (a fresh install) is edited, saved in the program's database, and the quick note menus are told.</summary>
	public class QuickNotesSettingsTests
	{
		[Fact]
		public void QuickNotesOfANewNoteGroupAreSavedAndTheMenusAreTold()
		{
			ConfigDbServer config = TestDatabase.Create();
			try
			{
				var repository = new QuickNotesRepository();
				repository.LoadAll();
				Workflow.RegisterInstance(repository);
				var changed = new List<NoteGroupQuickNotes>();
				Workflow.EventAggregator.GetEvent<QuickNotesChanged>().Subscribe(changed.Add, ThreadOption.PublisherThread, true, null);
				var groupId = Guid.NewGuid();

				var settings = new QuickNotesSettingsViewModel(new NoteGroupQuickNotes { GroupId = groupId }, true, null);
				settings.QuickNotes.AddNewItemCommand.Execute(null);
				settings.QuickNotes.Items[0].Text = "limps everything";
				settings.QuickNotes.AddNewItemCommand.Execute(null);
				settings.Save();

				var restarted = new QuickNotesRepository();
				restarted.LoadAll();
				Assert.Equal("limps everything", Assert.Single(restarted.Get(groupId).QuickNotes).Text);
				Assert.Equal(groupId, Assert.Single(changed).GroupId);
			}
			finally
			{
				TestDatabase.Drop(config);
			}
		}
	}
}
