using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class PreflopDiagramViewModel
    {
        public PreflopDiagramViewModel(PreflopDiagramOptions model, object parent, UndoRedoManager undoRedoManager)
            : base(model, undoRedoManager, parent)
        {
            _undoRedoManager = undoRedoManager;
            IncrementSizeCommand = new RelayCommand(IncrementSizeExecute);
            DecrementSizeCommand = new RelayCommand(DecrementSizeExecute);
        }
    }
}
