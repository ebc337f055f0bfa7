using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatsTableViewModel
    {
        private RelayCommand<StatsTableCellViewModel> insertFilterCommand;
        private RelayCommand<StatsTableCellViewModel> insertBadgeCommand;
        private RelayCommand<StatsTableCellViewModel> insertExpressionStatCommand;
        private RelayCommand<StatsTableCellViewModel> cloneCommand;
        private RelayCommand<StatsTableCellViewModel> cloneAndReplaceCommand;
        private RelayCommand<StatsTableCellViewModel> editCommand;
        private ICommand addPostflopDiagramCommand;
        private RelayCommand<StatsTableCellViewModel> addNotesIconCommand;
        private RelayCommand<StatsTableCellViewModel> addNicknameCommand;
        private RelayCommand<StatsTableCellViewModel> addCashWinRateCommand;
        private RelayCommand<StatsTableCellViewModel> addHandsCounterCommand;

        /// <summary>Set while the alignment dialog applies its alignment to the selected cells.</summary>
        private bool isApplyingAlignment;

        /// <summary>The cells highlighted while a postflop diagram is dragged over the table.</summary>
        private List<StatsTableCellViewModel> dragOverHighlightedCells = new List<StatsTableCellViewModel>();

        private StatsTableCellViewModel keyboardScope;

        /// <summary>The cell that has the keyboard focus, null when none.</summary>
        public StatsTableCellViewModel KeyboardScope
        {
            get => keyboardScope;
            set
            {
                keyboardScope = value;
                RaisePropertyChanged(nameof(KeyboardScope));
            }
        }

        /// <summary>Tells the listeners that a cell went into or out of the table.</summary>
        private void RaiseCellAddedOrRemoved(StatsTableCellViewModel cell)
        {
            if (Cells.Contains(cell))
            {
                cellAdded?.Invoke(cell);
            }
            else
            {
                cellRemoved?.Invoke(cell);
            }
        }

        /// <summary>Tells the listeners that a cell is about to be removed.</summary>
        private void RaisePreviewCellDeleted(StatsTableCellViewModel cell)
        {
            previewCellDeleted?.Invoke(cell);
        }

        /// <summary>A cell took the focus: it becomes the table's focused cell (the one before loses it).</summary>
        private void CellGotFocusHandler(StatsTableCellViewModel cell)
        {
            OnFocusChanged(cell);
            KeyboardScope = cell;
        }

        private void CellLostFocusHandler(StatsTableCellViewModel cell)
        {
            KeyboardScope = null;
        }

        private void UpdateControlPanelHandler(StatsTableCellViewModel cell)
        {
            OnSelectionChanged(cell);
        }

        private void CellDisplayOptionsChangedHandler(StatsTableCellViewModel cell)
        {
            UpdateDisplayOptionsMarkerOnSelection();
        }

        private void HighlightChangedHandler(StatsTableCellViewModel cell)
        {
            ToggleHighlight(cell);
        }

        /// <summary>Undo of a cell's removal: puts the cell back at its index.</summary>
        public void RestoreCell(StatsTableCellViewModel cell, int index)
        {
            InsertCell(System.Math.Min(index, Cells.Count), cell);
        }

        /// <summary>
        /// Undo step around the spans of wide cells changing: the spans are restored by their own undo steps,
        /// the selection borders are drawn again for them (and again on redo).
        /// </summary>
        public void RestoreWideCells()
        {
            UndoRedoManager.Push(table => table.RestoreWideCells(), this, "");
            UpdateSelectionBorders();
        }

        private bool CanMassCloneExecute()
        {
            return GetSelectedFilterIds().Any(id => id != 0);
        }
    }
}
