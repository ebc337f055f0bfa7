using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class NicknameCellContentViewModel
    {
        public NicknameCellContentViewModel(NicknameCellContent model, UndoRedoManager undoRedoManager, object parent, bool setModel = true)
            : base(model, undoRedoManager, parent, setModel)
        {
        }
    }
}
