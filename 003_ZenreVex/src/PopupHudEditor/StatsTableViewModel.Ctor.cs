using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatsTableViewModel
    {
        /// <summary>
        /// Builds the editor's view of a stats table: its cells, the selection, the commands; edits are pushed to
        /// the undo/redo manager of the editor.
        /// </summary>
        public StatsTableViewModel(StatsTable model, UndoRedoManager undoRedoManager, object parent = null)
            : base(model, false, parent)
        {
            UndoRedoManager = undoRedoManager;
            highlightedCells = new List<StatsTableCellViewModel>();
            HighlightedCells = highlightedCells;
            Cells = new ObservableCollection<StatsTableCellViewModel>();
            SelectedCells = new ObservableCollection<StatsTableCellViewModel>();
            SelectedCells.CollectionChanged += OnSelectionCollectionChanged;
            LostFocusedCell += OnCellRemoved;
            CellAdded += OnCellAdded;
            CellRemoved += OnCellRemoved;
            CreateAlignmentDialog();
            InitCommands();
            SetModel(model);
            enableUndoRedo = true;
        }
    }
}
