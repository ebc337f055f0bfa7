using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Hud
{
	/// <summary>A player's notes as the HUD's notes window keeps them: saved by PlayerNotesProvider into the notes folder
	/// under the program's root, read back by another provider (a restart).</summary>
	public class PlayerNotesTests
	{
		[Fact]
		public void NotesSavedForAPlayerAreLoadedAgainAndEmptyNotesAreRemoved()
		{
			string root = Directory.CreateTempSubdirectory("notes").FullName;
			string oldRoot = Directories.Root;
			Directories.Root = Path.Combine(root, "r"); // the program joins its paths with \ : the files stay in root
			try
			{
				var player = new NicknameRoom("maniac", Rooms.PokerStars);
				var notes = new PlayerNotesProvider().GetNotes(player);
				Assert.Empty(notes.Notes);
				notes.Notes.Add(new Note { Id = Guid.NewGuid(), NoteGroupName = "Preflop notes",
					NoteBoxData = new NoteBoxData { DocumentsXaml = "3bets light", NotedHands = new List<NotedHand>() } });

				new PlayerNotesProvider().SaveNotes(notes);

				var reloaded = new PlayerNotesProvider();
				Assert.True(reloaded.HasNotes(player));
				Assert.Equal("3bets light", Assert.Single(reloaded.GetNotes(player).Notes).NoteBoxData.DocumentsXaml);
				Assert.False(reloaded.HasNotes(new NicknameRoom("maniac", Rooms.PartyPoker)));

				notes.Notes[0].NoteBoxData.DocumentsXaml = " ";
				reloaded.SaveNotes(notes);
				Assert.False(new PlayerNotesProvider().HasNotes(player));
			}
			finally
			{
				Directories.Root = oldRoot;
				Directory.Delete(root, true);
			}
		}
	}
}
