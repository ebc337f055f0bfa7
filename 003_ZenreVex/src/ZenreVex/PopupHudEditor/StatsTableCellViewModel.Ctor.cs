namespace ZenreVex.PopupHudEditor
{
    using global::Common;

    using ZenreVex.Common.UndoRedo.Zenmenia;
    using ZenreVex.Model;

    public partial class StatsTableCellViewModel
    {
        /// <summary>
        /// A cell of the table being edited: takes the model's place, span, padding, background, border and content;
        /// its edits are pushed to the editor's undo/redo manager.
        /// </summary>
        public StatsTableCellViewModel(StatsTableViewModel parentTable, StatsTableCell model, UndoRedoManager undoRedoManager, bool isSelected)
            : base(model, false, parentTable)
        {
            ParentTable = parentTable;
            UndoRedoManager = undoRedoManager;
            SetModel(model);
            IsSelected = isSelected;
        }
    }
}
