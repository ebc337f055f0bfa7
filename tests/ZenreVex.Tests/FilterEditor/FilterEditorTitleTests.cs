using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.FilterEditor;
using ZenreVex.Model;

namespace ZenreVex.Tests.FilterEditor
{
	/// <summary>The filter editor's window title: MultiEntityEditorViewModel reads Properties.Common.{T}sEditor by
	/// reflection, so for filters Properties.Common.FiltersEditor.</summary>
	public class FilterEditorTitleTests
	{
		[Fact]
		public void FilterEditorHasItsTitle()
		{
			var treeSync = new TreesSyncManager<Filter>();
			Workflow.RegisterInstance(new TreesFilesSyncManager<Filter>());
			Workflow.RegisterInstance(treeSync);
			var tree = new MultiEntityRootFolder<Filter>(PathsProvider.GetRelativeDir<Filter>(), new UndoRedoManager(),
				new TreeItemObserverProxy(treeSync, Workflow.Get<TreesFilesSyncManager<Filter>>()));
			treeSync.Add(tree);
			Workflow.RegisterInstance(tree);

			var editor = new MultiEntityEditorViewModel<Filter, FilterViewModel>(null, x => new FilterViewModel(x));

			Assert.Equal("Filters editor", editor.EditorsTitle);
		}
	}
}
