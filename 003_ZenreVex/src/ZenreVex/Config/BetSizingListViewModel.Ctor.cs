using System.Collections.Generic;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    public partial class BetSizingListViewModel
    {
        public BetSizingListViewModel(List<BetSizingOption> model, UndoRedoManager undoRedoManager = null)
            : base(model, undoRedoManager)
        {
        }
    }
}
