using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.PopupHudEditor;

namespace ZenreVex.Tests.PopupHudEditor
{
	/// <summary>The popup/HUD editor's Add table dialog (EditorViewModel.AddTableDialog): a size picked on its grid adds a
	/// table to the editor and is kept, with the one before it, in ConfigPopupHudEditor's file.</summary>
	public class AddTableDialogTests : IDisposable
	{
		private readonly string _directory = Path.Combine(Path.GetTempPath(), "zenrevex-config-" + Guid.NewGuid().ToString("N"));

		public AddTableDialogTests()
		{
			SingleFileObject<ConfigPopupHudEditor>.ConfigDirectory = _directory;
			ConfigPopupHudEditor.I.LastAddedTableSizes.Clear();
		}

		public void Dispose()
		{
			if (Directory.Exists(_directory))
				Directory.Delete(_directory, true);
		}

		/// <summary>The editor, as the dialog sees it: the tables it is asked to add.</summary>
		private class TablesAdded : IAddTable
		{
			public readonly List<string> Tables = new List<string>();

			public void AddTable(int columns, int rows) => Tables.Add(columns + "x" + rows);
		}

		private static void PickOnGrid(TableSizeSelectionGridViewModel grid, int columns, int rows)
		{
			grid.SelectCellCommand.Execute(grid.Cells.Single(x => x.Column == columns - 1 && x.Row == rows - 1));
			grid.SelectCommand.Execute(null);
		}

		[Fact]
		public void PickedSizesAddTablesAndTheLastTwoAreKeptNewestFirst()
		{
			var editor = new TablesAdded();
			var dialog = new AddTableDialogViewModel(editor);
			TableSizeSelectionGridViewModel grid = dialog.TableSizeDialog;

			Assert.False(grid.SelectCommand.CanExecute(null));
			Assert.False(dialog.AddFirstPreviousTableCommand.CanExecute(null));

			PickOnGrid(grid, 3, 2);
			PickOnGrid(grid, 4, 5);
			PickOnGrid(grid, 3, 2);
			PickOnGrid(grid, 2, 6);
			dialog.AddSecondPreviousTableCommand.Execute(null);

			Assert.Equal(new[] { "3x2", "4x5", "3x2", "2x6", "4x5" }, editor.Tables);
			string[] lastSizes = { "2x6", "4x5" };
			Assert.Equal(lastSizes, dialog.LastTableSizes.Select(x => x.Columns + "x" + x.Rows));
			Assert.Equal(lastSizes, new ConfigPopupHudEditor().Load().LastAddedTableSizes.Select(x => x.Columns + "x" + x.Rows));
		}
	}
}
