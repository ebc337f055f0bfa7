using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class PostflopDiagramCellContentViewModel
    {
        /// <summary>
        /// The postflop diagram put into a table cell; resizing it over the table goes through a
        /// <see cref="ResizableCellContentController"/> that merges the cells it covers.
        /// </summary>
        public PostflopDiagramCellContentViewModel(PostflopDiagramCellContent model, StatsTableCellViewModel parentCell,
            UndoRedoManager undoRedoManager, bool setModel = true)
            : base(model, false, parentCell)
        {
            m_undoRedoManager = undoRedoManager;
            m_parentCell = parentCell;
            m_dragObserver = new ResizableCellContentController { CellContent = this };
            if (setModel)
            {
                SetModel(model);
            }
        }
    }
}
