/*
 * Manages the grid of cells in a stats table: adding, inserting, removing, merging and splitting
 * cells, tracking selection and focus, working out geometry from measured cell sizes, adjusting
 * padding on resize, and placing a dropped postflop diagram. Cells are kept in the Cells list, and
 * each cell is keyed by the column and row of its top-left slot. SelectedCells follows the cells'
 * selection changes, and FocusedCell follows focus. Merging, unmerging, border changes and diagram
 * drops run inside an UndoTransaction, so each one undoes as a single step. The width, height and
 * bounds queries are built from each cell's ActualWidth and ActualHeight, so they return zero
 * until the cells have been measured.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatsTableViewModel : ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>, IActualSizeObserver, IMultipleFiltersContainer, IMassCloneable, IKeyboardScope
    {
        /// <summary>
        /// Replaces a spanned cell with fresh single-slot cells in each covered slot whose column
        /// exceeds maxRemovingColumn or whose row exceeds maxRemovingRow, then removes the cell
        /// itself. Example: a cell at (1,1) spanning 2x2 with limits (1,1) gets new cells at (1,2),
        /// (2,1) and (2,2), and slot (1,1) is left for the caller. A single-slot cell is removed
        /// and an empty list is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<StatsTableCellViewModel> RemoveCellConsiderSpan(StatsTableCellViewModel cellToRemove,
            int maxRemovingColumn,
            int maxRemovingRow)
        {
            List<StatsTableCellViewModel> createdCells = new List<StatsTableCellViewModel>();
            if (!(cellToRemove.ColumnSpan == 1 && cellToRemove.RowSpan == 1))
            {
                for (int columnNumber = cellToRemove.Column;
                    columnNumber < cellToRemove.Column + cellToRemove.ColumnSpan;
                    columnNumber++)
                {
                    for (int rowNumber = cellToRemove.Row;
                        rowNumber < cellToRemove.Row + cellToRemove.RowSpan;
                        rowNumber++)
                    {
                        // A slot stays empty only when both its column and its row are within the
                        // limits.
                        if (!(columnNumber > maxRemovingColumn || rowNumber > maxRemovingRow))
                        {
                            continue;
                        }

                        // Each new cell goes through AddCell, so each one records its own undo
                        // step.
                        createdCells.Add(AddCell(CreateNewCell(columnNumber, rowNumber)));
                    }
                }
            }

            RemoveCell(cellToRemove);

            return createdCells;
        }

        /// <summary>
        /// Appends at the end of Cells; the cell's position in the list is not derived from its
        /// column or row here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel AddCell(StatsTableCellViewModel cell, bool pushUndo=true)
        {
            return InsertCell(Cells.Count, cell, pushUndo);
        }

        /// <summary>
        /// Wires the cell's focus, selection, display-option and highlight events to this table
        /// before inserting it. After that it sets Parent and raises the added notification. With
        /// pushUndo false, nothing is recorded for this insertion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel InsertCell(int index, StatsTableCellViewModel cell, bool pushUndo=true)
        {
            if (pushUndo)
            {
                // The undo step removes this exact cell instance again.
                UndoRedoManager.Push(new UndoRedoOperation<StatsTableViewModel>(viewModel => viewModel.RemoveCell(cell)), this, "");
            }
            cell.GotFocus += CellGotFocusHandler;
            cell.LostFocus += CellLostFocusHandler;
            cell.Selected += UpdateControlPanelHandler;
            cell.Unselected += UpdateControlPanelHandler;
            cell.DisplayOptionsChanged += CellDisplayOptionsChangedHandler;
            cell.IsHighLightedChanged += HighlightChangedHandler;
            Cells.Insert(index, cell);
            cell.Parent = this;
            RaiseCellAddedOrRemoved(cell);

            return cell;
        }

        /// <summary>
        /// Chooses the corners by the smallest and largest Column+Row. For a full rectangle of
        /// single-slot cells, which IsCellsMakeRectangle requires, both values are unique. Example:
        /// cells (0,0), (1,0), (0,1) and (1,1) give corners (0,0) and (1,1), so the spans are 1+1-0
        /// = 2 each. If the cells don't form such a rectangle, nothing changes and the top-left
        /// cell is returned as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel MergeCells(List<StatsTableCellViewModel> cells)
        {
            StatsTableCellViewModel topLeftCell = cells.WithMinValue(cell => cell.Column + cell.Row);
            if (IsCellsMakeRectangle(cells))
            {
                using (new UndoTransaction(UndoRedoManager, "Merge cells"))
                {
                    StatsTableCellViewModel lastBottomRightCell = cells.WithMaxValue(cell => cell.Column + cell.Row);
                    topLeftCell.SetColumnSpan(lastBottomRightCell.Column + lastBottomRightCell.ColumnSpan - 1 - topLeftCell.Column + 1);
                    topLeftCell.SetRownSpan(lastBottomRightCell.Row + lastBottomRightCell.RowSpan - 1 - topLeftCell.Row + 1);
                    // The surviving top-left cell now covers the removed cells' slots.
                    cells.Where(cell => cell != topLeftCell).ForEach(RemoveCell);
                }
            }

            return topLeftCell;
        }

        /// <summary>
        /// Only cells spanning more than one slot are processed. The others are ignored and are not
        /// added to the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<StatsTableCellViewModel> UnmergeCells(IList<StatsTableCellViewModel> cells)
        {
            using (new UndoTransaction(UndoRedoManager, "UnmergeCells"))
            {
                List<StatsTableCellViewModel> result = new List<StatsTableCellViewModel>();
                foreach (StatsTableCellViewModel cell in cells.Where(cell => cell.ColumnSpan > 1 || cell.RowSpan > 1))
                {
                    // Passing the cell's own position as the limits fills every covered slot
                    // except the anchor, which the cell itself takes back below.
                    result.AddRange(RemoveCellConsiderSpan(cell, cell.Column, cell.Row));
                    cell.SetColumnSpan(1);
                    cell.SetRownSpan(1);
                    // The cell was removed by the call above, so it is inserted again as a 1x1
                    // cell, near the cell above it in the same column.
                    InsertCell(GetEstimatedCellIndex(cell.Column, cell.Row), cell);
                    result.Add(cell);
                }

                return result;
            }
        }

        /// <summary>
        /// Looks for the position right after the cell whose bottom edge meets this slot in the
        /// same column. For row 0, it looks instead for a cell in the preceding column whose bottom
        /// edge lies beyond RowsCount. Example: asking for (2,3) finds a cell at (2,1) with RowSpan
        /// 2, because 1+2 = 3, and returns that cell's index plus one. With no match, the position
        /// is the end of the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetEstimatedCellIndex(int column, int row)
        {
            int cellIndex = 0;
            while (cellIndex < Cells.Count)
            {
                StatsTableCellViewModel cell = Cells[cellIndex];
                if (column == cell.Column && row == cell.Row + cell.RowSpan)
                {
                    return cellIndex + 1;
                }

                if (cell.Row + cell.RowSpan > RowsCount && row == 0 && column == cell.Column + 1)
                {
                    return cellIndex + 1;
                }

                cellIndex++;
            }

            return Cells.Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel GetCell(int column, int row)
        {
            // Matches anchors only, so a slot covered by another cell's span yields null.
            return Cells.FirstOrDefault(c => c.Column == column && c.Row == row);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel ReplaceCell(StatsTableCellViewModel cell)
        {
            // Removes only the cells that lie wholly inside the new cell's rectangle; cells that
            // partly overlap it stay. ToList takes a snapshot so that Cells is not changed while
            // the lazy query is still reading it.
            GetCells(new IntRect(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan)).ToList().ForEach(existingCell => RemoveCell(existingCell));
            AddCell(cell);
            return cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectCell(int column, int row, bool toSelect = true)
        {
            // Looks up the cell anchored at this exact slot.
            SelectCell(GetCell(column, row), toSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectCell(StatsTableCellViewModel cell, bool toSelect = true)
        {
            cell.IsSelected = toSelect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectCells(int minColumn, int minRow, int maxColumn, int maxRow, bool toSelect = true)
        {
            // A cell is matched by its anchor only, so a spanned cell whose anchor lies in the
            // range is affected even if its span reaches past maxColumn or maxRow.
            Cells.Where(c => c.Column >= minColumn && c.Row >= minRow && c.Column <= maxColumn && c.Row <= maxRow).ToList()
                .ForEach(c => c.IsSelected = toSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StatsTableCellViewModel> GetCells(IntRect bounds)
        {
            // Turns the rectangle's Right and Bottom edges into the inclusive last column and last
            // row that the overload below expects.
            return GetCells(bounds.X, bounds.Y, bounds.Right - 1, bounds.Bottom - 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StatsTableCellViewModel> GetCells(int minColumn, int minRow, int maxColumn, int maxRow)
        {
            // A cell counts only when its whole span lies inside the bounds; cells that straddle
            // an edge are left out.
            return Cells.Where(cell => cell.Column >= minColumn &&
                                       cell.Row >= minRow &&
                                       cell.Column + cell.ColumnSpan - 1 <= maxColumn &&
                                       cell.Row + cell.RowSpan - 1 <= maxRow);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnselectAllCells()
        {
            // Works on a copy, because changing IsSelected can change SelectedCells through the
            // selection handler. The Clear afterwards empties anything that remains.
            SelectedCells.ToList().ForEach(cell => cell.IsSelected = false);
            SelectedCells.Clear();
        }

        /// <summary>
        /// Shares half of each size change across the columns or rows and applies it to both
        /// opposite sides of every cell's padding. Example: widthDelta 40 with 4 columns shifts the
        /// left and right padding by -5 each. If the result is not positive, that cell keeps its
        /// old padding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSizeChanged(double widthDelta, double heightDelta)
        {
            foreach (StatsTableCellViewModel cell in Cells)
            {
                Thickness thickness = ThicknessExtentions.Shift(cell.Padding,
                    -widthDelta / 2.0 / ColumnsCount, -heightDelta / 2.0 / RowsCount,
                    -widthDelta / 2.0 / ColumnsCount, -heightDelta / 2.0 / RowsCount);
                if (!thickness.IsPositive())
                {
                    continue;
                }

                cell.Padding = thickness;
            }
        }

        /// <summary>
        /// Same as OnSizeChanged, but only the side being dragged is shifted, by half the delta
        /// divided by ColumnsCount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnWidthChanged(double widthDelta, Directions draggingSide)
        {
            foreach (StatsTableCellViewModel cell in Cells)
            {
                Thickness thickness = ThicknessExtentions.Shift(cell.Padding,
                    draggingSide == Directions.Left ? -widthDelta / 2.0 / ColumnsCount : 0, 0,
                    draggingSide == Directions.Right ? -widthDelta / 2.0 / ColumnsCount : 0, 0);
                if (!thickness.IsPositive())
                {
                    continue;
                }

                cell.Padding = thickness;
            }
        }

        /// <summary>
        /// Vertical counterpart of OnWidthChanged: only the top or the bottom padding moves,
        /// depending on the dragged side.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnHeightChanged(double heightDelta, Directions draggingSide)
        {
            foreach (StatsTableCellViewModel cell in Cells)
            {
                Thickness thickness = ThicknessExtentions.Shift(cell.Padding,
                    0, draggingSide == Directions.Top ? -heightDelta / 2.0 / RowsCount : 0,
                    0, draggingSide == Directions.Bottom ? -heightDelta / 2.0 / RowsCount : 0);
                if (!thickness.IsPositive())
                {
                    continue;
                }

                cell.Padding = thickness;
            }
        }

        /// <summary>
        /// The new cell holds empty text content and is not part of Cells until it is passed to
        /// AddCell or InsertCell.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel CreateNewCell(int column, int row)
        {
            return new StatsTableCellViewModel(this, new StatsTableCell(column, row, new TextCellContent()), UndoRedoManager, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StatsTableCellViewModel> GetWideCells()
        {
            // Checks ColumnSpan only; cells that span rows alone are not returned.
            return Cells.Where(cell => cell.ColumnSpan > 1);
        }

        /// <summary>
        /// The old count is captured before the change, so undo restores it by calling this same
        /// method. The cells themselves are not changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColumnsCount(int count)
        {
            int buf = ColumnsCount;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableViewModel>(viewModel => viewModel.SetColumnsCount(buf)), this, "");
            ColumnsCount = count;
        }

        /// <summary>
        /// Row counterpart of SetColumnsCount, with the same undo pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRowsCount(int count)
        {
            int buf = RowsCount;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableViewModel>(viewModel => viewModel.SetRowsCount(buf)), this, "");
            RowsCount = count;
        }

        /// <summary>
        /// Cells are matched by their anchors, and only the background is checked. A missing
        /// background, or one with no value, counts as default. An empty range returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCellsDefault(int startColumn, int startRow, int endColumn, int endRow)
        {
            return 
                Cells.Where(cell => cell.Column >= startColumn && cell.Column <= endColumn &&
                                    cell.Row >= startRow && cell.Row <= endRow)
                    .All((cell) => cell.Background == null || cell.Background.Value == null || cell.Background.Value.GetModel().IsDefault());
        }

        /// <summary>
        /// A cell must be anchored at this slot; if GetCell finds none, the property access throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel FocusCell(int column, int row)
        {
            StatsTableCellViewModel cell = GetCell(column, row);
            cell.IsFocused = true;
            return cell;
        }

        /// <summary>
        /// Among the cells in the topmost row, picks the one with the largest column. An empty list
        /// makes Min throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatsTableCellViewModel GetTopRightCell(IList<StatsTableCellViewModel> cells)
        {
            int top = cells.Min(cell => cell.Row);
            return cells.Where(cell => cell.Row == top).WithMaxValue(cell => cell.Column);
        }

        /// <summary>
        /// Skips the work when nothing is selected or when 100 or more cells are selected. In both
        /// cases the existing markers stay as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateDisplayOptionsMarkerOnSelection()
        {
            if (SelectedCells.Count < 1)
            {
                return;
            }
            if (SelectedCells.Count >= 100)
            {
                return;
            }

            // The marker is cleared first, so afterwards at most one cell, the top-right selected
            // one, shows it.
            SelectedCells.ForEach(cell => cell.IsDisplayOptionsMarkerShown = false);
            DisplayOptions firstOptions = SelectedCells[0].DisplayOptions.GetModel();
            // Shows the marker only when the first cell's options are not default and every
            // selected cell has equal options, compared by reflection.
            if (firstOptions.IsDefault() || SelectedCells.Any(cell => !firstOptions.EqualsByReflection(cell.DisplayOptions.GetModel())))
            {
                return;
            }

            GetTopRightCell(SelectedCells).IsDisplayOptionsMarkerShown = true;
        }

        // ***************************** Public methods ******************************


        public void  UpdateSelectionBorders()
        {
            // Builds a column-by-row map of the selected single-slot cells. It then gives each of
            // those cells a thickness of 1 on every side whose neighbour is unselected or off the
            // grid, and 0 where the neighbour is selected. Example: with (0,0) and (1,0) selected,
            // (0,0) gets right 0 and (1,0) gets left 0, so the pair draws one outline. Spanned
            // cells are left out of both steps. Each selected single-slot cell must lie inside
            // ColumnsCount by RowsCount.
            var selectionMap = new bool [ColumnsCount][];
            for (int i = 0; i < ColumnsCount; i++)
                selectionMap[i] = new bool [RowsCount];

            foreach (var cell in SelectedCells.Where(a => a.ColumnSpan == 1 && a.RowSpan == 1))
                selectionMap[cell.Column][cell.Row] = true;

            foreach(var cell in SelectedCells.Where(a => a.ColumnSpan == 1 && a.RowSpan == 1))
            {
                int row = cell.Row, col = cell.Column;
                double left = col != 0 && selectionMap[col - 1][row] ? 0: 1;
                double top = row != 0 && selectionMap[col][row - 1] ? 0: 1;
                double right = col != ColumnsCount - 1 && selectionMap[col + 1][row] ? 0: 1;
                double bottom = row != RowsCount - 1 && selectionMap[col][row + 1] ? 0: 1;
                cell.SelectionBorderThickness = new Thickness(left, top, right, bottom);
            }
        }

        /// <summary>
        /// Uses the first single-column cell anchored in this column. Failing that, it uses the
        /// whole ActualWidth of the anchored cell with the smallest ColumnSpan, even though that
        /// width covers several columns. A column with no anchored cell counts as 0.
        /// </summary>
        public double   GetColumnActualWidth(int column)
        {
            var width = 0d;
            var span = int.MaxValue;
            foreach (var cell in Cells.Where(a => a.Column == column))
            {
                if (cell.ColumnSpan == 1)
                    return cell.ActualWidth;

                if (cell.ColumnSpan < span)
                {
                    span = cell.ColumnSpan;
                    width = cell.ActualWidth;
                }
            }
            return width;
        }

        /// <summary>
        /// Adds up the per-column widths, so for example columns 2 and 3 are added for startColumn
        /// 2 and columnSpan 2.
        /// </summary>
        public double GetColumnsActualWidth(int startColumn, int columnSpan)
        {
            var result = 0d;
            for (int column = startColumn; column < startColumn + columnSpan; column++)
                result += GetColumnActualWidth(column);
            return result;
        }

        /// <summary>
        /// Row counterpart of GetColumnActualWidth: the first single-row cell wins, otherwise the
        /// anchored cell with the smallest RowSpan, otherwise 0.
        /// </summary>
        public double GetRowActualHeight(int row)
        {
            var height = 0d;
            var span = int.MaxValue;
            foreach (var cell in Cells.Where(a => a.Row == row))
            {
                if (cell.RowSpan == 1)
                    return cell.ActualHeight;

                if (cell.RowSpan < span)
                {
                    span = cell.RowSpan;
                    height = cell.ActualHeight;
                }
            }
            return height;
        }

        public double GetRowsActualHeight(int startRow, int rowSpan)
        {
            var result = 0d;
            for (int row = startRow; row < startRow + rowSpan; row++)
                result += GetRowActualHeight(row);
            return result;
        }

        /// <summary>
        /// The position adds up the widths and heights of the preceding columns and rows; the size
        /// is the cell's own measured size.
        /// </summary>
        public Rect     GetCellBounds(StatsTableCellViewModel cell)
        {
            double left = 0, top = 0;
            int i;
            for (i = 0; i < cell.Column; i++)
                left += GetColumnActualWidth(i);
            for (i = 0; i < cell.Row; i++)
                top += GetRowActualHeight(i);

            return new Rect(left, top, cell.ActualWidth, cell.ActualHeight);
        }

        public void     SetDefaultActualSize()
        {
            // Zeroing every measured size makes all the geometry methods return zeros until a new
            // layout pass sets them again.
            ActualHeight = 0;
            ActualWidth = 0;

            Cells.ForEach(a => a.ActualWidth = a.ActualHeight = 0);
        }

        /// <summary>
        /// A column's bounds run the full table height.
        /// </summary>
        public Rect     GetColumnBounds(int column)
        {
            var left = 0d;
            for (int i = 0; i < column; i++)
                left += GetColumnActualWidth(i);
            return new Rect(left, 0, GetColumnActualWidth(column), ActualHeight);
        }

        public Rect     GetRowBounds(int row)
        {
            var top = 0d;
            for (int i = 0; i < row; i++)
                top += GetRowActualHeight(i);
            return new Rect(0, top, ActualWidth, GetRowActualHeight(row));
        }

        public bool     IsColumnIntersectsWith(int col, Rect area)
        {
            return area.IntersectsWith(GetColumnBounds(col));
        }

        public bool     IsRowIntersectsWith(int row, Rect area)
        {
            return area.IntersectsWith(GetRowBounds(row));
        }

        /// <summary>
        /// Walks the columns from left to right and stops once a column starts beyond the area's
        /// right edge. Within each column it walks the rows and stops once a row starts below the
        /// area's bottom. A slot rectangle is built from the running offsets. Only the cell
        /// anchored at an intersecting slot is yielded, so a spanned cell appears only when its
        /// anchor slot intersects the area. The iterator is lazy and reads the sizes as it goes.
        /// </summary>
        public IEnumerable<StatsTableCellViewModel> GetCellsIntersectingWith(Rect area)
        {
            var left = GetColumnBounds(0).Left;
            for (int column = 0; column < ColumnsCount; column++)
            {
                var columnBounds = GetColumnBounds(column);
                if (columnBounds.Left > area.Right)
                    break;
                left = columnBounds.Left;

                var top = GetRowBounds(0).Top;
                for (int row = 0; row < RowsCount; row++)
                {
                    var rowBounds = GetRowBounds(row);
                    if (rowBounds.Top > area.Bottom)
                        break;
                    var cellBounds = new Rect(left, top, columnBounds.Width, rowBounds.Height);
                    if (cellBounds.IntersectsWith(area))
                    {
                        var cell = GetCell(column, row);
                        if (cell != null && cell.Column == column && cell.Row == row)
                            yield return cell;
                    }

                    if (row == RowsCount - 1)
                        left += columnBounds.Width;
                    top += rowBounds.Height;
                }
            }
        }

        /// <summary>
        /// Each selected cell's thickness is computed against the whole selection. The template's
        /// value is used when borderOptions is null. All the changes form one undo step.
        /// </summary>
        public void SetBorderToSelectedCells(BorderOptions borderOptions, Template<BorderOptions> template)
        {
            using (new UndoTransaction(UndoRedoManager, "SetBorderToSelectedCells"))
            {
                foreach (StatsTableCellViewModel cell in SelectedCells)
                    cell.SetBorder(StatsTableBorderHelper.GetBorderThickness(cell,
                            SelectedCells, borderOptions ?? template.Value), borderOptions, template);
            }
        }

        // ***************************** Private methods ******************************


        private void     OnSelectionChanged(StatsTableCellViewModel cell)
        {
            // Keeps SelectedCells in step with the cell's flag without adding duplicates. While no
            // cell is focused, each selection change replaces AlignmentDialog with a new one.
            if (cell.IsSelected)
                SelectedCells.AddIfNotContains(cell);
            else
                SelectedCells.RemoveIfExists(cell);

            if (FocusedCell == null)
                CreateAlignmentDialog();
        }

        private void     OnFocusChanged(StatsTableCellViewModel cell)
        {
            // The previous cell is unfocused first, so at most one cell stays focused. The focused
            // cell also joins the selection.
            if (FocusedCell != null && FocusedCell.IsFocused)
                FocusedCell.IsFocused = false;
            FocusedCell = cell;
            SelectedCells.AddIfNotContains(cell);

            AlignmentDialog = cell.AlignmentDialog;
        }

        private void    OnCellRemoved(StatsTableCellViewModel cell)
        {
            // Drops the reference so a removed cell is no longer treated as focused.
            if (cell == FocusedCell)
                FocusedCell = null;
        }

        private void    OnSelectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Runs on every change to SelectedCells, so the empty flag and the display-options
            // marker always follow the selection.
            IsSelectionEmpty = SelectedCells.Count == 0;
            UpdateDisplayOptionsMarkerOnSelection();
        }

        private void    ApplyStats(IEnumerable<StatsTableCellViewModel> cells)
        {
            // Stats data is fetched from the model again for each cell.
            cells.ForEach(a => a.UpdateStats(Model.GetStatsData(), Reason.Stats));
        }

        /// <summary>
        /// Needs at least two cells. It works out their bounding box, requires a cell anchored at
        /// every slot inside it, and rejects the set if any cell already spans. Example: (0,0),
        /// (1,0) and (0,1) give a 2x2 box, but no cell is anchored at (1,1), so the result is
        /// false.
        /// </summary>
        public static bool  IsCellsMakeRectangle(IList<StatsTableCellViewModel> cells)
        {
            if (cells.Count <= 1)
                return false;

            var minColumn = int.MaxValue;
            var minRow = int.MaxValue;
            var maxColumn = 0;
            var maxRow = 0;

            foreach (var cell in cells)
            {
                if (cell.Column < minColumn)
                    minColumn = cell.Column;
                if (cell.Row < minRow)
                    minRow = cell.Row;
                if (cell.Column + cell.ColumnSpan - 1 > maxColumn)
                    maxColumn = cell.Column + cell.ColumnSpan - 1;
                if (cell.Row + cell.RowSpan - 1 > maxRow)
                    maxRow = cell.Row + cell.RowSpan - 1;
            }

            if (maxColumn - minColumn < 0 || maxRow - minRow < 0)
                return false;

            for (var column = minColumn; column <= maxColumn; column++)
                for (var row = minRow; row <= maxRow; row++)
                    if (cells.Any(a => a.Column == column && a.Row == row) == false)
                        return false;

            // Even a full grid is rejected when any member is already merged.
            return cells.All(a => a.RowSpan == 1 && a.ColumnSpan == 1);
        }

        private void    CreateAlignmentDialog()
        {
            AlignmentDialog = new AlignmentDialogViewModel();
            // The handler is attached to each new dialog this creates.
            AlignmentDialog.AlignmentChanged += AlignmentDialogViewModelValueChangedHandler;
        }

        private void    OnCellAdded(StatsTableCellViewModel cell)
        {
        }

        /// <summary>
        /// Highlights the cells lying wholly inside the target rectangle and clears the highlight
        /// on cells from the previous pass that are no longer in it. The new set is remembered for
        /// the next call and for the drop. The drop is always reported as accepted.
        /// </summary>
        public bool     OnDragOver(PostflopDiagramDragInfo dragInfo)
        {
            var rect = GetCellsToInsertPostlopDiagram(dragInfo);

            var cellsToHighlight = GetCells(rect).ToList();
            cellsToHighlight.ForEach(a => a.IsHighLighted = true);
            dragOverHighlightedCells.Where(a => cellsToHighlight.Contains(a) == false).ForEach(a => a.IsHighLighted = false);
            dragOverHighlightedCells = cellsToHighlight;

            return true;
        }

        public void     Receive(PostflopDiagramDragInfo dragInfo)
        {
            // The table is grown first, so the drop rectangle fits, and the covered cells are then
            // merged into one. MergeCells returns the top-left cell unchanged when the cells don't
            // form a rectangle, so in that case the diagram still goes into that cell. Everything
            // here undoes as one step.
            using (new UndoTransaction(UndoRedoManager, "ReceivePostlopDiagram"))
            {
                var rect = GetCellsToInsertPostlopDiagram(dragInfo);
                // Each pass adds a row or column after the current last index until the count
                // reaches the diagram's size.
                while (RowsCount < rect.Height)
                    AddRow(RowsCount - 1);
                while (ColumnsCount < rect.Width)
                    AddColumn(ColumnsCount - 1);
                var newCell = MergeCells(GetCells(rect).ToList());

                newCell.SetContent(new PostflopDiagramCellContentViewModel(dragInfo.Diagram, newCell, UndoRedoManager, true));

                // Clears the drag-over highlight on the cells that were last highlighted.
                dragOverHighlightedCells.ForEach(a => a.IsHighLighted = false);
                newCell.SetAlignment(HorizontalAlignment.Stretch, VerticalAlignment.Stretch);
                newCell.SetPadding(default(Thickness));
            }
        }

        /// <summary>
        /// Moves the drop point left or up just enough for the diagram to fit, and never below 0.
        /// Example: with 5 columns, dropping a 3-column diagram at column 4 gives dX = min(0, 5-7)
        /// = -2, so it covers columns 2 to 4. A diagram wider than the table starts at 0 and
        /// reaches past the last column.
        /// </summary>
        public IntRect    GetCellsToInsertPostlopDiagram(PostflopDiagramDragInfo dragInfo)
        {
            var dropColumn = dragInfo.DropColumn;
            var dropRow = dragInfo.DropRow;

            var dX = Math.Min(0, ColumnsCount - (dropColumn + dragInfo.Columns));
            var dY = Math.Min(0, RowsCount - (dropRow + dragInfo.Rows));

            var column = Math.Max(0, dropColumn + dX);
            var row = Math.Max(0, dropRow + dY);

            return new IntRect(column, row, dragInfo.Columns, dragInfo.Rows);
        }

        /// <summary>
        /// Estimates each column as 25 wide and each row as 19 high, plus the default cell padding.
        /// Example: 3 columns give 3 × (25 + left padding + right padding).
        /// </summary>
        public static Size GetEstimatedTableSize(int columns, int rows)
        {
            return new Size(columns * (25d + StatsTableCell.Default.Padding.Left +
                    StatsTableCell.Default.Padding.Right),
                rows * (19d + StatsTableCell.Default.Padding.Top +
                    StatsTableCell.Default.Padding.Bottom));
        }

        public IEnumerable<int> GetFilterIds()
        {
            // Cells whose model is not an IFilterContainer become null and are dropped by OfType.
            // Duplicate ids are kept.
            return Cells.Select(a => a.Model as IFilterContainer).OfType<IFilterContainer>().Select(a => a.FilterId);
        }
    }
}
