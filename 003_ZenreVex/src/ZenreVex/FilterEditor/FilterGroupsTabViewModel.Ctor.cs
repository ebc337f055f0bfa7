using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public partial class FilterGroupsTabViewModel
    {
        public FilterGroupsTabViewModel(Filter model, UndoRedoManager undoRedoManager, object parent = null)
            : base(model, false, parent)
        {
            UndoRedoManager = undoRedoManager;
            AvailableGroups = new AvailableFilterGroupsViewModel(new UndoRedoManager());
            SetModel(model);
        }
    }
}
