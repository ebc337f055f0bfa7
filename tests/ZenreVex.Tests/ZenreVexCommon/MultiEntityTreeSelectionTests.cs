using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.Tests.ZenreVexCommon
{
	/// <summary>A click on an entity of a multi-entity editor's tree (SelectableController hands it to the tree,
	/// the selection scope): the tree's selection, and the entity the editor opens.</summary>
	public class MultiEntityTreeSelectionTests
	{
		private static MultiEntityEditorViewModel<ExpressionStat, ExpressionStatViewModel> EditorOver(params ExpressionStat[] stats)
		{
			var treeSync = new TreesSyncManager<ExpressionStat>();
			Workflow.RegisterInstance(new TreesFilesSyncManager<ExpressionStat>());
			Workflow.RegisterInstance(treeSync);
			var tree = new MultiEntityRootFolder<ExpressionStat>(PathsProvider.GetRelativeDir<ExpressionStat>(), new UndoRedoManager(),
				new TreeItemObserverProxy(treeSync, Workflow.Get<TreesFilesSyncManager<ExpressionStat>>()));
			treeSync.Add(tree);
			foreach (ExpressionStat stat in stats)
				tree.AddItem(new MultiEntityTreeItem<ExpressionStat>(stat, tree, tree.UndoRedoManager), false);
			Workflow.RegisterInstance(tree);
			Workflow.RegisterInstance(RepositoryLoadHelper.LoadRepositoryFromRootFolder(tree));
			return new MultiEntityEditorViewModel<ExpressionStat, ExpressionStatViewModel>(stats[0], x => new ExpressionStatViewModel(x));
		}

		private static ExpressionStat Stat(int id, string name) =>
			new ExpressionStat(new StatisticalExpression()) { Id = id, Name = name };

		private static void Click(MultiEntityRootFolder<ExpressionStat> tree, ExpressionStat stat, bool control = false) =>
			tree.OnSelectionInitiated(new SelectionInitiatedArgs(tree.GetTreeItem(stat), control, false, false));

		[Fact]
		public void ClickSelectsOneEntityAndOpensItControlClickAddsToTheSelection()
		{
			ExpressionStat first = Stat(9401, "VPIP"), second = Stat(9402, "PFR"), third = Stat(9403, "3bet");
			var editor = EditorOver(first, second, third);
			MultiEntityRootFolder<ExpressionStat> tree = editor.EntitiesTree;

			Click(tree, second);
			Click(tree, third);

			Assert.False(tree.GetTreeItem(second).IsSelected);
			Assert.True(tree.GetTreeItem(third).IsSelected);
			Assert.Same(third, editor.EntitiesPool.SelectedItem.Model);

			Click(tree, first, control: true);

			Assert.True(tree.GetTreeItem(first).IsSelected);
			Assert.True(tree.GetTreeItem(third).IsSelected);
			Assert.Same(first, editor.EntitiesPool.SelectedItem.Model);
		}

		[Fact]
		public void AFolderCannotBeDroppedIntoItsOwnSubfolder()
		{
			var tree = EditorOver(Stat(9404, "WTSD")).EntitiesTree;
			var outer = new FolderTreeItem("Outer", tree, tree.UndoRedoManager, null);
			tree.AddItem(outer, false);
			var inner = new FolderTreeItem("Inner", outer, tree.UndoRedoManager, null);
			outer.AddItem(inner, false);
			var innermost = new FolderTreeItem("Innermost", inner, tree.UndoRedoManager, null);
			inner.AddItem(innermost, false);

			Assert.False(innermost.CanReceive(outer));
			Assert.True(tree.CanReceive(inner));
		}
	}
}
