using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Database
{
	public class PlayerNotesTests
	{
		[Fact]
		public void PlayersNoteIsSavedAndReadBack()
		{
			var player = new NicknameRoom("fish" + Guid.NewGuid().ToString("N"), Rooms.PokerStars);
			var provider = new PlayerNotesProvider();
			PlayerNotes notes = provider.GetNotes(player);
			notes.Notes.Add(new Note
			{
				Id = Guid.NewGuid(),
				NoteGroupName = "Preflop notes",
				NoteBoxData = new NoteBoxData { DocumentsXaml = "calls 3-bets light", NotedHands = new List<NotedHand>() }
			});
			provider.SaveNotes(notes);

			try
			{
				Assert.Equal("calls 3-bets light", new PlayerNotesProvider().GetNotes(player).Notes.Single().NoteBoxData.DocumentsXaml);
			}
			finally
			{
				notes.Notes.Clear();
				provider.SaveNotes(notes);
			}

			// an emptied note is deleted, not kept
			Assert.False(new PlayerNotesProvider().HasNotes(player));
		}
	}
}
