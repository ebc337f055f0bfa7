/*
 * Edits the grid of a stats table view model: inserting and deleting rows and columns, copying
 * cells to a shared buffer, pasting them back at the focused cell, and removing single cells. Each
 * cell has a Column, a Row and optional column and row spans. Public operations wrap their steps
 * in an UndoTransaction so that they undo as one step. The lower-level ShiftCells and RemoveCell
 * push their own inverse actions onto UndoRedoManager. Row and column changes update the stored
 * count first, then move cells, then either fix the spans of wide cells or fill gaps with new
 * empty text cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatsTableViewModel : ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>, IActualSizeObserver, IMultipleFiltersContainer, IMassCloneable, IKeyboardScope
    {
        #region Public methods

        /// <summary>
        /// Deletes the focused cell's row and then moves focus to a cell near the old position; it
        /// does nothing when no cell is focused.
        /// </summary>
        public void DeleteRowExecute()
        {
            if (FocusedCell == null)
                return;

            // The position is read before DeleteRow runs, because the deletion moves cells and the
            // focused cell may no longer sit there afterwards.
            int focusedColumn = FocusedCell.Column;
            int focusedRow = FocusedCell.Row;

            DeleteRow(FocusedCell.Row);

            // If the deleted row was the last one, nothing is left at the old row, so focus falls
            // back to the row above; for example, deleting row 3 of a 4-row table makes GetCell(c,
            // 3) null and picks (c, 2).
            StatsTableCellViewModel cell = this.GetCell(focusedColumn, focusedRow) ?? this.GetCell(focusedColumn, focusedRow - 1);

            if (cell != null)
                cell.IsFocused = true;
        }

        public void MassCloneExecute()
        {
            // The dialog receives each selected filter id once; a null result means it was
            // dismissed, and nothing is cloned.
            var pasteRangeParams = Workflow.Get<IMassCloneDialogService>().ShowDialog(GetSelectedFilterIds().Distinct().ToList());
            if (pasteRangeParams != null)
            {
                using (new UndoTransaction(this.UndoRedoManager, "Mass Clone"))
                {
                    MassCloneHelper pasteHelper = new MassCloneHelper();
                    pasteHelper.CloneSelectedCellsInserted(this, pasteRangeParams);
                }
            }
        }

        /// <summary>
        /// All cells are cleared inside one transaction, so a single undo restores them all.
        /// </summary>
        public void ClearCells(IEnumerable<StatsTableCellViewModel> cells)
        {
            using (new UndoTransaction(UndoRedoManager, "Clear cells"))
            {
                cells.ForEach(cell => cell.ClearCell());
            }
        }

        public void CopyCells(IList<StatsTableCellViewModel> cells, bool toCut = false)
        {
            // Positions are made relative to the top-left of the selection; for example, cells at
            // (3,5) and (4,6) are stored as (0,0) and (1,1), with 3 and 5 kept as the source
            // offset. On an empty list, Min throws InvalidOperationException.
            int minColumn = cells.Min(c => c.Column);
            int minRow = cells.Min(c => c.Row);

            // The buffer holds clones, so later edits to this table do not change what gets
            // pasted.
            List<StatsTableCell> newCells = cells.Select(cell => cell.Model.CloneByProto()).ToList();
            newCells.ForEach(cell => cell.Column -= minColumn);
            newCells.ForEach(cell => cell.Row -= minRow);

            ZenreVex.Common.Buffer.SetData(new CopyStatsTableCellsData(newCells, toCut, this, minColumn, minRow));
        }

        /// <summary>
        /// Needs a focused cell and a non-empty list, because Max throws on an empty sequence; the
        /// pasted block's top-left corner lands on the focused cell.
        /// </summary>
        public void PasteCells(IList<StatsTableCell> cells)
        {
            using (new UndoTransaction(UndoRedoManager, "Paste cells"))
            {
                int maxCellWidth = cells.Max(c => c.Width);
                int maxCellHeight = cells.Max(c => c.Height);

                int focusedColumnIndex = FocusedCell.Column;
                int focusedRowIndex = FocusedCell.Row;

                // Example: focus at (2,3) with the largest Width 2 and Height 3 gives last column
                // 3 and last row 5.
                int lastColumnIndex = focusedColumnIndex + maxCellWidth - 1;
                int lastRowIndex = focusedRowIndex + maxCellHeight - 1;

                // Each target row whose cells in the paste range are not all default gets a new
                // row inserted at its index, so existing content is pushed down instead of being
                // overwritten; rows past RowsCount cannot be inserted this way and are left to the
                // loop below.
                for (int row = focusedRowIndex; row <= lastRowIndex; row++)
                    if (!IsCellsDefault(focusedColumnIndex, row, lastColumnIndex, row))
                        if (row <= RowsCount)
                            AddRow(row);

                // Rows and then columns are appended until the last target index fits inside the
                // table.
                while (lastRowIndex + 1 > RowsCount)
                    AddRow(RowsCount - 1);

                while (lastColumnIndex + 1 > ColumnsCount)
                    AddColumn(ColumnsCount - 1);

                foreach (StatsTableCell cell in cells)
                {
                    StatsTableCellViewModel cellVm = new StatsTableCellViewModel(this, cell.CloneByProto(), UndoRedoManager, false);
                    cellVm.Column += focusedColumnIndex;
                    cellVm.Row += focusedRowIndex;

                    // A 1x1 cell replaces whatever sits at its position, and RemoveCell ignores a
                    // null from GetCell; a spanning cell removes every cell that IsContains
                    // reports inside it.
                    if (cellVm.ColumnSpan == 1 && cellVm.RowSpan == 1)
                        RemoveCell(GetCell(cellVm.Column, cellVm.Row));
                    else
                        Cells.Where(c => cellVm.IsContains(c)).ToList().ForEach(RemoveCell);

                    AddCell(cellVm, true);
                }
            }
        }

        /// <summary>
        /// Inserts a column at index: existing cells from index onward move one column right, then
        /// each row is either covered by widening a spanning cell or filled with a new empty text
        /// cell.
        /// </summary>
        public void AddColumn(int index)
        {
            using (new UndoTransaction(UndoRedoManager, "Add column"))
            {
                SetColumnsCount(ColumnsCount + 1);

                this.ShiftCells(index, 0, 1, 0);

                List<StatsTableCellViewModel> oldCells = Cells.Where(c => c.IsWide()).ToList();
                List<StatsTableCellViewModel> newCells = new List<StatsTableCellViewModel>();

                for (int row = 0; row < RowsCount; row++)
                {
                    // A wide cell that covers both index and index+1 in this row grows by one
                    // column; newCells makes sure a cell spanning several rows grows only once.
                    var cell = oldCells.FirstOrDefault(c =>
                        c.ContainsCell(index, row)
                        &&
                        c.ContainsCell(index + 1, row)
                        );

                    // When the wide cell was already widened for an earlier row, this row is
                    // covered and no new cell is added.
                    if (cell != null && !newCells.Contains(cell))
                    {
                        cell.IncrementColumnSpan(1);
                        newCells.Add(cell);
                    }
                    else if (cell == null)
                        AddCell(new StatsTableCellViewModel(this, new StatsTableCell(index, row, new TextCellContent()), UndoRedoManager, false), true);
                }
            }
        }

        /// <summary>
        /// Removes column index by shrinking spanning cells, moving the cells of column index+1
        /// into it, and then shifting everything to their right.
        /// </summary>
        public void DeleteColumn(int index)
        {
            using (new UndoTransaction(UndoRedoManager, "Delete column"))
            {
                SetColumnsCount(ColumnsCount - 1);

                GetWideCells().Where(c => c.ContainsColumnsRange(index, index + 1))
                    .ForEach(c => c.IncrementColumnSpan(-1));

                // Registers RestoreWideCells as an undo action for the span changes above.
                UndoRedoManager.Push(table => table.RestoreWideCells(), this, "");

                // This runs before ShiftCells, because ShiftCells only touches columns from
                // index+1; if the order were swapped, the cells first moved into index+1 from
                // index+2 would be caught here and moved a second time.
                Cells.Where(c => c.Column == index + 1)
                    .ToList()
                    .ForEach(delegate(StatsTableCellViewModel cell)
                    {
                        cell.Column -= 1;
                        if (cell.ColumnSpan > 1)
                            cell.ColumnSpan -= 1;
                    });

                this.ShiftCells(index + 1, 0, -1, 0);
            }
        }

        /// <summary>
        /// indexes must be non-empty, because Max throws otherwise.
        /// </summary>
        public void DeleteColumns(List<int> indexes)
        {
            int count = indexes.Count;
            int maxColumn = indexes.Max();

            using (new UndoTransaction(UndoRedoManager, "Delete Columns"))
            {
                SetColumnsCount(ColumnsCount - count);

                // Cells to the right of the highest deleted index move left by the number of
                // deleted columns in one pass.
                Cells.Where(cell => cell.Column > maxColumn)
                    .ToList()
                    .ForEach(cell => cell.Column -= count);

                // Indexes are ordered by value before the spans are reduced and DeleteColumn is
                // called for each one.
                indexes.SortBy(i => i);
                IEnumerable<StatsTableCellViewModel> wideCells = GetWideCells();
                foreach (int index in indexes)
                    wideCells
                        .Where(c => c.ContainsColumnsRange(index, index + 1))
                        .ForEach(c => c.IncrementColumnSpan(-1));

                indexes.ForEach(i => DeleteColumn(i));
            }
        }

        /// <summary>
        /// index may equal RowsCount to append at the bottom; anything larger throws. The rest
        /// mirrors AddColumn, with rows and columns swapped.
        /// </summary>
        public void AddRow(int index)
        {
            if (index > RowsCount)
                throw new InvalidOperationException(string.Format("Trying to add row with {0} = {1} into table with RowCount = {2}",
                    "index", index, RowsCount));
            using (new UndoTransaction(UndoRedoManager, "Add row"))
            {
                SetRowsCount(RowsCount + 1);

                ShiftCells(0, index, 0, 1);

                List<StatsTableCellViewModel> oldCells = Cells.Where(c => c.IsWide()).ToList();
                List<StatsTableCellViewModel> newCells = new List<StatsTableCellViewModel>();

                for (int col = 0; col < ColumnsCount; col++)
                {
                    var cell = oldCells.FirstOrDefault(c =>
                        c.ContainsCell(col, index)
                        &&
                        c.ContainsCell(col, index + 1)
                        );

                    if (cell != null && !newCells.Contains(cell))
                    {
                        cell.IncrementRowSpan(1);
                        newCells.Add(cell);
                    }
                    else if (cell == null)
                        AddCell(new StatsTableCellViewModel(this, new StatsTableCell(col, index, new TextCellContent()), UndoRedoManager, false), true);
                }
            }
        }

        /// <summary>
        /// Row counterpart of DeleteColumn: spans are reduced, the row below is moved up, and then
        /// the rest is shifted.
        /// </summary>
        public void DeleteRow(int index)
        {
            using (new UndoTransaction(UndoRedoManager, "Delete row"))
            {
                SetRowsCount(RowsCount - 1);

                GetWideCells().Where(c => c.ContainsRowsRange(index, index + 1))
                    .ForEach(c => c.IncrementRowSpan(-1));

                UndoRedoManager.Push(table => table.RestoreWideCells(), this, "");

                // правим верхние ячейки
                Cells.Where(c => c.Row == index + 1)
                    .ToList()
                    .ForEach(delegate(StatsTableCellViewModel cell)
                    {
                        cell.Row -= 1;
                        if (cell.RowSpan > 1)
                            cell.RowSpan -= 1;
                    });

                this.ShiftCells(0, index + 1, 0, -1);
            }
        }

        /// <summary>
        /// Row counterpart of DeleteColumns, with the same non-empty requirement and the same order
        /// of steps.
        /// </summary>
        public void DeleteRows(List<int> indexes)
        {
            int count = indexes.Count;
            int maxRow = indexes.Max();

            using (new UndoTransaction(UndoRedoManager, "Delete Rows"))
            {
                SetRowsCount(RowsCount - count);


                // 1. правим верхние ячейки
                Cells.Where(cell => cell.Row > maxRow)
                    .ToList()
                    .ForEach(cell => cell.Row -= count);


                // 2. уменьшаем rowspan
                indexes.SortBy(i => i);
                IEnumerable<StatsTableCellViewModel> wideCells = GetWideCells();
                foreach (int index in indexes)
                    wideCells
                        .Where(c => c.ContainsRowsRange(index, index + 1))
                        .ForEach(c => c.IncrementRowSpan(-1));


                // 3. удаляем строки
                indexes.ForEach(i => DeleteRow(i));
            }
        }

        /// <summary>
        /// Moves every cell with Column &gt;= startColumn and Row &gt;= startRow by (dx, dy); row
        /// and column operations pass 0 for the other start, so whole columns or rows move.
        /// </summary>
        public void ShiftCells(int startColumn, int startRow, int dx, int dy)
        {
            // The inverse is pushed before the move: ShiftCells(3, 0, 1, 0) registers
            // ShiftCells(4, 0, -1, 0), which selects the moved cells at their new positions and
            // shifts them back.
            UndoRedoManager.Push(table => table.ShiftCells(startColumn + dx, startRow + dy, -dx, -dy), this, "");

            foreach (StatsTableCellViewModel cell in Cells.Where(c => c.Column >= startColumn && c.Row >= startRow))
            {
                cell.Column += dx;
                cell.Row += dy;
            }
        }

        /// <summary>
        /// A null cell is ignored, so callers can pass a GetCell result without checking it.
        /// </summary>
        public void RemoveCell(StatsTableCellViewModel cell)
        {
            if (cell == null)
                return;

            // The list position is captured before removal so that RestoreCell can put the cell
            // back at the same index on undo.
            int index = Cells.IndexOf(cell);

            // Listeners are notified while the cell is still in Cells; the unsubscriptions and
            // highlight cleanup below stop a removed cell from firing this table's handlers or
            // staying in its highlight lists.
            RaisePreviewCellDeleted(cell);
            cell.IsSelected = false; // показываем IsSelected=false, чтобы уадлить выделение таблиц из основного окна.

            Cells.Remove(cell);

            cell.GotFocus -= CellGotFocusHandler;
            cell.LostFocus -= CellLostFocusHandler;
            cell.Selected -= UpdateControlPanelHandler;
            cell.Unselected -= UpdateControlPanelHandler;
            cell.DisplayOptionsChanged -= CellDisplayOptionsChangedHandler;
            cell.IsHighLightedChanged -= HighlightChangedHandler;

            HighlightedCells.RemoveIfExists(cell);
            dragOverHighlightedCells.RemoveIfExists(cell);

            // The undo action keeps a reference to the cell object itself, and the
            // added-or-removed event fires only after all bookkeeping is done.
            this.UndoRedoManager.Push(table => table.RestoreCell(cell, index), this, "");

            this.RaiseCellAddedOrRemoved(cell);
        }

        #endregion
    }
}
