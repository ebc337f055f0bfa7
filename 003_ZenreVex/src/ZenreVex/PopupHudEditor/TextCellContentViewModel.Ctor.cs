using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class TextCellContentViewModel
    {
        public TextCellContentViewModel(TextCellContent model, UndoRedoManager undoRedoManager, object parent, bool setModel = true)
            : base(model, false, parent)
        {
            this.undoRedoManager = undoRedoManager;
            if (setModel)
            {
                SetModel(model);
            }
        }
    }
}
