/*
 * Keeps a stats table's row options and cell list in step with its row count, and answers position
 * queries over cells placed by Column, Row, ColumnSpan and RowSpan. GetCellsInRect turns a
 * rectangle into column and row index ranges before filtering cells, and highlighting combines the
 * neighbour queries to flag a cell while clearing all others.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatsTableViewModel : ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>, IActualSizeObserver, IMultipleFiltersContainer, IMassCloneable, IKeyboardScope
    {
        public int RowsCount
        {
            get => rowsCount;
            set
            {
                // The old count is captured before Set overwrites the field, so SetRowsCount runs
                // only when Set reports a change and knows how many rows to add or remove.
                int oldValue = rowsCount;
                if (Set(ref rowsCount, value))
                    SetRowsCount(oldValue);
            }
        }
        private void SetRowsCount(int oldValue)
        {
            if (RowsCount > oldValue)
            {
                // Growing from 3 to 5 rows appends two clones of defaultRowOptions, one for each
                // new row index, 3 and 4.
                for (int i = oldValue; i < RowsCount; i++)
                    model.RowOptions.Add(defaultRowOptions.Clone());
            }
            else
            {
                // Shrinking from 5 to 3 removes RowOptions at indices 3 and 4, then drops cells
                // that start on those rows, looping over a ToList snapshot so cells can be removed
                // during the loop.
                model.RowOptions.RemoveRange(RowsCount, oldValue - RowsCount);
                foreach (var cell in cells.ToList())
                    if (cell.Row >= RowsCount)
                        cells.Remove(cell);
                Cell = null;
            }
        }

        /// <summary>
        /// This runs lazily as an iterator: it finds the lowest and highest column, then row, that
        /// intersect area, and yields nothing if either is absent; e.g. columns 1 to 2 and row 0
        /// lead to GetCells(1, 0, 2, 0).
        /// </summary>
        public IEnumerable<StatsTableCellViewModel> GetCellsInRect(Rect area)
        {
            int startColumn = int.MaxValue;
            int endColumn = int.MinValue;
            int startRow = int.MaxValue;
            int endRow = int.MinValue;
            bool empty = true;
            bool emptyRows = true;
            for (int column = 0; column < ColumnsCount; column++)
            {
                if (IsColumnIntersectsWith(column, area))
                {
                    startColumn = Math.Min(startColumn, column);
                    endColumn = Math.Max(endColumn, column);
                    empty = false;
                }
            }

            if (empty)
                yield break;

            for (int row = 0; row < RowsCount; row++)
            {
                if (IsRowIntersectsWith(row, area))
                {
                    startRow = Math.Min(startRow, row);
                    endRow = Math.Max(endRow, row);
                    emptyRows = false;
                }
            }
            if (emptyRows)
                yield break;

            foreach (var cell in GetCells(startColumn, startRow, endColumn, endRow))
                yield return cell;
        }
        public IEnumerable<StatsTableCellViewModel> GetCells(int startColumn, int startRow, int endColumn, int endRow)
            => cells.Where(x => x.IsInRectangle(startColumn, startRow, endColumn, endRow));
        public IEnumerable<StatsTableCellViewModel> GetCells(int top)
            => cells.Where(x => x.Row == top);
        public bool AnyCellWithCustomOptions
        {
            get
            {
                var firstCell = cells.FirstOrDefault();
                if (firstCell == null)
                    return false;
                var firstOptions = firstCell.DisplayOptions.GetModel();
                // This is false when there are no cells; otherwise it is true once any cell's
                // display options model differs, by reflection comparison, from the first cell's.
                return cells.Any(x => !x.DisplayOptions.GetModel().EqualsByReflection(firstOptions));
            }
        }


        public IEnumerable<StatsTableCellViewModel> GetCellsInColumn(int column)
            => cells.Where(x => x.Column == column);
        public IEnumerable<StatsTableCellViewModel> GetCellsInRow(int row)
            => cells.Where(x => x.Row == row);

        /// <summary>
        /// A cell's last column is Column + ColumnSpan - 1, so a cell at column 2 spanning 3 ends
        /// at 4 and matches only if 4 lies in minColumn to maxColumn; rows are checked the same
        /// way.
        /// </summary>
        public IEnumerable<StatsTableCellViewModel> GetCellsEndingIn(int minColumn, int maxColumn, int minRow, int maxRow)
            => cells.Where(x => minColumn <= x.Column + x.ColumnSpan - 1
                && x.Column + x.ColumnSpan - 1 <= maxColumn
                && minRow <= x.Row + x.RowSpan - 1
                && x.Row + x.RowSpan - 1 <= maxRow);

        public void HighlightCellAndAffectedNeighbours(StatsTableCellViewModel cell)
        {
            var cellsToHighlight = GetCell(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan).ToList();
            cellsToHighlight.AddRange(GetLeftCells(cell).Where(cellsToHighlight.Contains));
            cellsToHighlight.AddRange(GetTopCells(cell).Where(cellsToHighlight.Contains));
            // Cells outside the list are cleared before the list is flagged, so only these cells
            // end up highlighted.
            foreach (var neighbour in cells.Where(x => !cellsToHighlight.Contains(x)))
                neighbour.IsHighlighted = false;
            foreach (var highlightingCell in cellsToHighlight)
                highlightingCell.IsHighlighted = true;
        }

        /// <summary>
        /// A left neighbour ends exactly where this cell starts and shares its starting Row, e.g. a
        /// cell at column 1 spanning 2 is left of a cell at column 3; the other three queries apply
        /// the same edge rule to their sides.
        /// </summary>
        public IEnumerable<StatsTableCellViewModel> GetLeftCells(StatsTableCellViewModel cell)
            => cells.Where(x => x.Column + x.ColumnSpan == cell.Column && cell.Row == x.Row);
        public IEnumerable<StatsTableCellViewModel> GetTopCells(StatsTableCellViewModel cell)
            => cells.Where(x => x.Row + x.RowSpan == cell.Row && cell.Column == x.Column);
        public IEnumerable<StatsTableCellViewModel> GetRightCells(StatsTableCellViewModel cell)
            => cells.Where(x => x.Column == cell.Column + cell.ColumnSpan && cell.Row == x.Row);
        public IEnumerable<StatsTableCellViewModel> GetBottomCells(StatsTableCellViewModel cell)
            => cells.Where(x => x.Row == cell.Row + cell.RowSpan && cell.Column == x.Column);
    }
}
