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

		/// <summary>A note as NoteDocumentConverter makes it (no list set by the caller) keeps the hand noted in it, and one
		/// with no hands, whose file holds no list, reads back with an empty one (the notes window counts them).</summary>
		[Fact]
		public void NotesKeepTheirHandsAndANoteWithNoneReadsBackWithAnEmptyList()
		{
			string root = Directory.CreateTempSubdirectory("notes").FullName;
			string oldRoot = Directories.Root;
			Directories.Root = Path.Combine(root, "r");
			try
			{
				var player = new NicknameRoom("nit", Rooms.PokerStars);
				var notes = new PlayerNotesProvider().GetNotes(player);
				var withHand = new NoteBoxData { DocumentsXaml = "folds to 3bets" };
				withHand.NotedHands.Add(new NotedHand { Hh = "PokerStars Hand #1: Hold'em No Limit", OffsetIndex = 3 });
				notes.Notes.Add(new Note { NoteBoxData = withHand });
				notes.Notes.Add(new Note { NoteBoxData = new NoteBoxData { DocumentsXaml = "tight" } });
				new PlayerNotesProvider().SaveNotes(notes);

				var reloaded = new PlayerNotesProvider().GetNotes(player).Notes;
				NotedHand hand = Assert.Single(reloaded[0].NoteBoxData.NotedHands);
				Assert.Equal(("PokerStars Hand #1: Hold'em No Limit", 3), (hand.Hh, hand.OffsetIndex));
				Assert.Empty(reloaded[1].NoteBoxData.NotedHands);
			}
			finally
			{
				Directories.Root = oldRoot;
				Directory.Delete(root, true);
			}
		}
	}
}
