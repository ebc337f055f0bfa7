using System;
using System.Collections.Generic;
using Common;
using Xunit;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Database
{
	[Collection("Database")]
	public class PlayerDataTests
	{
		public PlayerDataTests(TestDatabase db)
		{
			ConnectionProvider.IConnectionProvider = db.Config;
		}

		[Fact]
		public void SavedNoteIsReadBackAfterRestart()
		{
			var player = new NicknameRoom("note_" + Guid.NewGuid().ToString("N").Substring(0, 8), Rooms.PokerStars);
			var notes = new PlayerNotesProvider().GetNotes(player);
			notes.Notes = new List<Note> { new Note { Id = Guid.NewGuid(), NoteBoxData = new NoteBoxData { DocumentsXaml = "calls wide", NotedHands = new List<NotedHand>() } } };
			try
			{
				new PlayerNotesProvider().SaveNotes(notes);

				var provider = new PlayerNotesProvider();
				Assert.True(provider.HasNotes(player));
				Assert.Equal("calls wide", provider.GetNotes(player).Notes[0].NoteBoxData.DocumentsXaml);
			}
			finally
			{
				FileHelper.RemoveIfExists(new PlayerNotesSaveLoad().GetPath(player));
			}
		}

		[Fact]
		public void ColorMarkerSetForPlayerIsKeptInTheDatabase()
		{
			var player = new NicknameRoom("marked", Rooms.PokerStars);
			var marker = new ColorMarker { Id = Guid.NewGuid(), Color = "#FF0000", Description = "maniac" };
			var repository = new ColorMarkersRepository();
			repository.LoadAll();

			repository.Save(new PlayerColorMarker { Player = player, ColorMarker = marker });

			var reloaded = new ColorMarkersRepository();
			reloaded.LoadAll();
			Assert.Equal(marker.Id, reloaded.Get(player).ColorMarker.Id);
			Assert.Null(reloaded.Get(new NicknameRoom("marked", Rooms.PartyPoker)));
		}

		[Fact]
		public void TournamentInfosGoWhenTheStatisticsAreCleared()
		{
			var repository = new TournamentInfoRepository();
			repository.Load();
			repository.AddOrUpdate(new TournamentInfo { Id = 77, TotalPlayers = 9 });
			repository.Save();

			var reloaded = new TournamentInfoRepository();
			reloaded.Load();
			Assert.Equal(9, reloaded.Get(77).TotalPlayers);

			LargeObjectsTableHelper.ClearObjects();
			var cleared = new TournamentInfoRepository();
			cleared.Load();
			Assert.Null(cleared.Get(77));
		}
	}
}
