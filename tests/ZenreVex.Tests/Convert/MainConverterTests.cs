using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using ConvertFrom2_0Lib;
using Xunit;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Convert
{
	/// <summary>MainConverter run, as the README shows, in a 2.0 installation's folder (the current directory and the
	/// program's root). The program's PathsProvider names its folders with '\', so on Linux what it writes lands beside
	/// the installation, in files named "inst\...": both stay under the test's own temporary folder.</summary>
	public class MainConverterTests : IDisposable
	{
		private readonly string _temp = Directory.CreateTempSubdirectory("convert").FullName;
		private readonly string _installation;
		private readonly string _currentDirectory = Environment.CurrentDirectory;
		private readonly string _root = Directories.Root;
		private readonly string _configDirectory = SingleFileObject<ConfigColorMarkers>.ConfigDirectory;

		public MainConverterTests()
		{
			_installation = Directory.CreateDirectory(Path.Combine(_temp, "inst")).FullName;
			Environment.CurrentDirectory = _installation;
			Directories.Root = _installation;
			SingleFileObject<ConfigColorMarkers>.ConfigDirectory = Path.Combine(_installation, "Config", "Properties");
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = _currentDirectory;
			Directories.Root = _root;
			SingleFileObject<ConfigColorMarkers>.ConfigDirectory = _configDirectory;
			Directory.Delete(_temp, true);
		}

		private string Old(params string[] path)
		{
			string file = Path.Combine(new[] { _installation }.Concat(path).ToArray());
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			return file;
		}

		private Dictionary<string, string> Files()
		{
			return Directory.GetFiles(_installation, "*", SearchOption.AllDirectories).ToDictionary(x => x, File.ReadAllText);
		}

		// 2.0 filters and HUD/popup profiles are MultiEntities: the old model reaches them through ProtoObject's
		// sub-types, whose StatPage items hold WPF Points, so they are neither written nor converted without WPF
		[Fact]
		public void ColourMarkersAndNotesOf20AreMovedIntoTheCurrentFormat()
		{
			var player = new NicknameRoom("Alice", Rooms.PokerStars);
			var marker = new ConvertFrom2_0Lib.Old.ColorMarker { Id = Guid.NewGuid(), Color = "#FF123456", Description = "shark", IsReg = true };
			string oldMarker = Old("ColorMarkers", "Alice.cm");
			new SaveLoadObjectXML().SaveObject(oldMarker, new ConvertFrom2_0Lib.Old.PlayerColorMarker { Player = player, ColorMarker = marker });
			string oldNotes = Old("Notes", "PokerStars", "Alice.h2nnote");
			new SaveLoadObjectXML().SaveObject(oldNotes, new PlayerNotes
			{
				Player = player,
				Notes = new List<Note> { new Note { Id = Guid.NewGuid(), NoteBoxData = new NoteBoxData { DocumentsXaml = "calls too much", NotedHands = new List<NotedHand>() } } }
			});

			new MainConverter().Convert();

			ColorMarker configured = new ConfigColorMarkers().Load().ColorMarkers.Single(x => x.Id == marker.Id);
			Assert.Equal(("#FF123456", "shark", true), (configured.Color, configured.Description, configured.IsReg));
			var converted = new SaveLoadObjectJson().LoadObject<PlayerColorMarker>(
				PathsProvider.GetAbsoluteDir<ColorMarker>() + Path.DirectorySeparatorChar + "Alice,PS" + PathsProvider.GetExtension<ColorMarker>());
			Assert.Equal((player.Nickname, player.Room, marker.Id, "#FF123456"), (converted.Player.Nickname, converted.Player.Room, converted.ColorMarker.Id, converted.ColorMarker.Color));
			Assert.Equal("calls too much", new PlayerNotesSaveLoad().LoadItem(player).Notes.Single().NoteBoxData.DocumentsXaml);
			Assert.False(File.Exists(oldMarker));
			Assert.False(File.Exists(oldNotes));
		}

		[Fact]
		public void NotesOf20ThatCantBeReadAreKept()
		{
			string oldNotes = Old("Notes", "PokerStars", "Bob.h2nnote");
			File.WriteAllText(oldNotes, "not notes");

			new MainConverter().Convert();

			Assert.Equal("not notes", File.ReadAllText(oldNotes));
		}

		[Fact]
		public void AFolderWithNothingToConvertIsLeftAsItIs()
		{
			File.WriteAllText(Old("Config", "Filters", "Mine.filter2"), "a current filter");
			File.WriteAllText(Old("Notes", "Alice,PS.h2nnote2"), "current notes");
			var before = Files();

			new MainConverter().Convert();

			Assert.Equal(before, Files());
		}
	}
}
