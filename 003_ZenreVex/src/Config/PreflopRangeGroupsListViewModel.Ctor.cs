using System.Collections.Generic;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    public partial class PreflopRangeGroupsListViewModel
    {
        public PreflopRangeGroupsListViewModel(List<PreflopRangeGroup> model, UndoRedoManager undoRedoManager = null) : base(model, undoRedoManager)
        {
        }
    }
}
