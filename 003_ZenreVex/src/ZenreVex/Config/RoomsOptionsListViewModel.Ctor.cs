using System.Collections.Generic;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    public partial class RoomsOptionsListViewModel
    {
        public RoomsOptionsListViewModel(List<RoomOptions> model, UndoRedoManager undoRedoManager = null) : base(model, undoRedoManager)
        {
        }
    }
}
