using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class PreflopDiagramPageItemViewModel
    {
        public PreflopDiagramPageItemViewModel(StatPageItem model, PreflopDiagramViewModel viewModel, UndoRedoManager undoRedoManager, object parent)
            : base(model, viewModel, undoRedoManager, parent)
        {
            _viewModel = viewModel;
            _undoRedoManager = undoRedoManager;
        }
    }
}
