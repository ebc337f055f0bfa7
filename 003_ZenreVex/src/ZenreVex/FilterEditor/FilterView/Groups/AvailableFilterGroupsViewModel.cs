/*
 * Filter-group list view model that only passes its undo/redo manager on to
 * MultiEntityListViewModel and adds no members.
 */
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public class AvailableFilterGroupsViewModel : MultiEntityListViewModel<FilterGroup, FilterGroupViewModel>
    {

        public AvailableFilterGroupsViewModel(UndoRedoManager undoRedoManager) : base(undoRedoManager, null)
        {
        }

    }
}
