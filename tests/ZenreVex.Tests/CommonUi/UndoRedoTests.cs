using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.FilterEditor;
using Xunit;

namespace ZenreVex.Tests.CommonUi
{
	public class UndoRedoTests
	{
		private static HandStrengthFlagViewModel Flag(UndoRedoManager manager)
		{
			var flag = new HandStrengthFlagViewModel(false, "Flush draw", manager);
			flag.IsSelectedChanged += _ => { };
			return flag;
		}

		[Fact]
		public void FlagSelectionIsUndoneAndRedone()
		{
			var manager = new UndoRedoManager();
			var flag = Flag(manager);

			flag.IsSelected = true;
			manager.Undo();

			Assert.False(flag.IsSelected);
			Assert.False(manager.HasUndoOperations);
			Assert.True(manager.HasRedoOperations);

			manager.Redo();

			Assert.True(flag.IsSelected);
			Assert.True(manager.HasUndoOperations);
			Assert.False(manager.HasRedoOperations);
		}

		[Fact]
		public void EditsInsideTransactionAreUndoneAsOneStep()
		{
			var manager = new UndoRedoManager();
			var first = Flag(manager);
			var second = Flag(manager);

			using (new UndoTransaction(manager, "SelectBoth"))
			{
				first.IsSelected = true;
				second.IsSelected = true;
			}
			manager.Undo();

			Assert.False(first.IsSelected);
			Assert.False(second.IsSelected);
			Assert.False(manager.HasUndoOperations);

			manager.Redo();

			Assert.True(first.IsSelected);
			Assert.True(second.IsSelected);
		}

		[Fact]
		public void NewEditAfterUndoDropsRedo()
		{
			var manager = new UndoRedoManager();
			var first = Flag(manager);
			var second = Flag(manager);

			first.IsSelected = true;
			manager.Undo();
			second.IsSelected = true;

			Assert.False(manager.HasRedoOperations);
			manager.Redo();
			Assert.False(first.IsSelected);
		}
	}
}
