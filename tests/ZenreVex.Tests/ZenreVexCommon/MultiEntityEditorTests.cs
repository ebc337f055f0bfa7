using System;
using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Common.SearchDialog;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.Tests.ZenreVexCommon
{
	/// <summary>The editor of expression stats as CommonModule's MultiEntityEditorService opens it, over the tree and
	/// repository the program registers. (Saving an entity to its file is protobuf over ProtoObject, whose sub-types
	/// carry WPF types: that path doesn't run here.)</summary>
	public class MultiEntityEditorTests
	{
		/// <summary>The program's tree of stats and the repository made from it, registered as ModelModule does
		/// (the entities put in the tree instead of read from files).</summary>
		private static Repository<ExpressionStat> ProgramStats(params ExpressionStat[] stats)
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

			Repository<ExpressionStat> repository = RepositoryLoadHelper.LoadRepositoryFromRootFolder(tree);
			Workflow.RegisterInstance(repository);
			return repository;
		}

		private static ExpressionStat Stat(int id, string name) =>
			new ExpressionStat(new StatisticalExpression()) { Id = id, Name = name };

		private static MultiEntityEditorViewModel<ExpressionStat, ExpressionStatViewModel> Editor(ExpressionStat stat) =>
			new MultiEntityEditorViewModel<ExpressionStat, ExpressionStatViewModel>(stat, x => new ExpressionStatViewModel(x));

		[Fact]
		public void EditorOpensTheStatChosenInItsTreeAndGoesBack()
		{
			ExpressionStat first = Stat(9101, "Fold to 3bet"), second = Stat(9102, "Won at SD");
			ProgramStats(first, second);
			var editor = Editor(first);
			ExpressionStatViewModel firstViewModel = editor.EntitiesPool.SelectedItem;

			editor.EntitiesTree.SelectedItem = editor.EntitiesTree.GetTreeItem(second);

			Assert.Same(second, editor.EntitiesPool.SelectedItem.Model);
			editor.EntitiesPool.SelectPreviousItemCommand.Execute(null);
			Assert.Same(firstViewModel, editor.EntitiesPool.SelectedItem);
			Assert.True(editor.EntitiesPool.SelectNextItemCommand.CanExecute(null));
		}

		[Fact]
		public void StatRemovedFromRepositoryLeavesProgramAndEditorTrees()
		{
			ExpressionStat kept = Stat(9201, "Steal"), removed = Stat(9202, "Cbet");
			Repository<ExpressionStat> repository = ProgramStats(kept, removed);
			var editor = Editor(kept);

			Assert.True(repository.RemoveObject(removed));

			Assert.Null(repository.GetById(removed.Id));
			Assert.Null(Workflow.Get<MultiEntityRootFolder<ExpressionStat>>().GetTreeItem(removed));
			Assert.Null(editor.EntitiesTree.GetTreeItem(removed));
			Assert.NotNull(editor.EntitiesTree.GetTreeItem(kept));
		}

		/// <summary>The create command's factory makes the stat with its parameterless constructor (Activator): the editor
		/// opens it and writes it back.</summary>
		[Fact]
		public void EditorOpensAStatMadeNew()
		{
			var made = new ExpressionStat { Id = 9501, Name = "new name" };
			ProgramStats(Stat(9502, "Steal"), made);
			var editor = Editor(null);

			editor.EntitiesTree.SelectedItem = editor.EntitiesTree.GetTreeItem(made);
			editor.EntitiesPool.SelectedItem.Expression.Value = "1";

			Assert.Same(made, editor.EntitiesPool.SelectedItem.Model);
			Assert.Equal("1", editor.EntitiesPool.SelectedItem.GetModel().Expression.Value);
		}

		[Fact]
		public void FolderRenamedInOneTreeIsRenamedInTheOthersThoughOneLacksIt()
		{
			var treeSync = new TreesSyncManager<ExpressionStat>();
			var edited = new MultiEntityRootFolder<ExpressionStat>(PathsProvider.GetRelativeDir<ExpressionStat>(), new UndoRedoManager(), treeSync);
			var lacking = new MultiEntityRootFolder<ExpressionStat>(PathsProvider.GetRelativeDir<ExpressionStat>(), new UndoRedoManager(), treeSync);
			var synced = new MultiEntityRootFolder<ExpressionStat>(PathsProvider.GetRelativeDir<ExpressionStat>(), new UndoRedoManager(), treeSync);
			treeSync.Add(edited);
			treeSync.Add(lacking);
			treeSync.Add(synced);
			var folder = new FolderTreeItem("Mine", edited, edited.UndoRedoManager, treeSync);
			edited.AddItem(folder, false);
			synced.AddItem(new FolderTreeItem("Mine", synced, synced.UndoRedoManager, treeSync), false);

			folder.IsInEditMode = true;
			folder.FolderName = "Ours";

			Assert.Equal("Ours", Assert.Single(synced.GetChildFolders()).FolderName);
		}

		[Theory]
		[InlineData("Other name", 9302)]
		[InlineData("Squeeze", 9301)]
		public void OverwriteRefusesOtherNameOrSameIdAndKeepsTheStat(string newName, int newId)
		{
			ExpressionStat old = Stat(9301, "Squeeze");
			Repository<ExpressionStat> repository = ProgramStats(old);

			Assert.Throws<InvalidOperationException>(() => repository.Overwrite(Stat(newId, newName), old));

			Assert.Same(old, repository.GetById(9301));
			Assert.Single(repository.ListObjects);
		}

		[Fact]
		public void NewAndClonedStatsGetTheFirstFreeName()
		{
			Repository<ExpressionStat> repository = ProgramStats(Stat(9401, "new name"), Stat(9402, "new name1"), Stat(9403, "Steal"), Stat(9404, "Steal1"));

			Assert.Equal("new name2", MultiEntityHelper.CreateNewUniqueName<ExpressionStat>());
			Assert.Equal("Steal2", repository.GetById(9403).CreateCloneName());
		}

		[Theory]
		[InlineData("Fold to 3bet", "fold", 0)]
		[InlineData("Fold to 3bet", "3bet", 1)]
		[InlineData("Fold to 3bet", "3bet fold", 2)]
		[InlineData("Fold to 3bet", "4bet fold", int.MaxValue)]
		public void SearchRanksStartThenContainsThenAllWords(string name, string searched, int priority)
		{
			Assert.Equal(priority, new SearchHitPolicyWordByWord().GetHitSearchedTextPriority(name, searched));
		}
	}
}
