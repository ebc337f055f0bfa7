using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.Tests
{
	/// <summary>The preflop diagram page lists its raise and call color ranges as ConfigPreflopDiagramViewModel does, and saves them back.</summary>
	public class PreflopDiagramPageTests : IDisposable
	{
		private readonly string _directory = Path.Combine(Path.GetTempPath(), "zenrevex-preflopdiagram-" + Guid.NewGuid().ToString("N"));

		public PreflopDiagramPageTests()
		{
			SingleFileObject<ConfigColorPicker>.ConfigDirectory = _directory;
		}

		public void Dispose()
		{
			if (Directory.Exists(_directory))
				Directory.Delete(_directory, true);
		}

		[Fact]
		public void ColorRangesAreListedAndSavedBack()
		{
			var model = new List<ColorRange> { new ColorRange(0, 0.1, "#FF024A02"), new ColorRange(0.1, 0.3, "#FF167303") };
			var page = new ListViewModel<ColorRange, ColorRangeViewModel>(model, new Common.UndoRedo.Zenmenia.UndoRedoManager(), null);

			Assert.Equal(new[] { "#FF024A02", "#FF167303" }, page.Items.Select(x => x.ColorPicker.SelectedColor));
			page.Items[1].ColorPicker.ColorPickerDialog.SelectedColor = "#FF000000";

			List<ColorRange> saved = page.GetModel();
			Assert.Equal(new[] { "#FF024A02", "#FF000000" }, saved.Select(x => x.Color));
			Assert.Equal(0.3, saved[1].Range.Right);
		}

		[Fact]
		public void AColorRangeAddedIsEditedAndSavedBack()
		{
			var page = new ListViewModel<ColorRange, ColorRangeViewModel>(new List<ColorRange>(), new Common.UndoRedo.Zenmenia.UndoRedoManager(), null);

			page.AddNewItemCommand.Execute(null);
			page.Items[0].Range.Right = 0.5;

			Assert.Equal(0.5, page.GetModel()[0].Range.Right);
		}

		/// <summary>A list made without an undo manager (the display options' filter lists) removes its selection too.</summary>
		[Fact]
		public void AListWithoutUndoRemovesItsSelection()
		{
			var page = new ListViewModel<ColorRange, ColorRangeViewModel>(new List<ColorRange> { new ColorRange(0, 0.1, "#FF024A02") }, null, null);

			page.SelectedItems = new System.Collections.ArrayList { page.Items[0] };
			page.RemoveSelectionCommand.Execute(null);

			Assert.Empty(page.GetModel());
		}
	}
}
