using System;
using System.Collections.Generic;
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
                        if (!(columnNumber > maxRemovingColumn || rowNumber > maxRemovingRow))
                        {
                            continue;
                        }

                        createdCells.Add(AddCell(CreateNewCell(columnNumber, rowNumber)));
                    }
                }
            }

            RemoveCell(cellToRemove);

            return createdCells;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel AddCell(StatsTableCellViewModel cell, bool pushUndo=true)
        {
            return InsertCell(Cells.Count, cell, pushUndo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel InsertCell(int index, StatsTableCellViewModel cell, bool pushUndo=true)
        {
            if (pushUndo)
            {
                UndoRedoManager.Push(new UndoRedoOperation<StatsTableViewModel>(viewModel => viewModel.RemoveCell(cell)), this, "");
            }
            cell.GotFocus += (c) => KeyboardScope = c;
            cell.LostFocus += (c) => { KeyboardScope = null; };
            cell.Selected += CellSelectionChanged;
            cell.Unselected += CellSelectionChanged;
            cell.DisplayOptionsChanged += (c) => UpdateDisplayOptionsMarkerOnSelection();
            cell.IsHighLightedChanged += (c) => { if (c.IsHighLighted) new MessageEventArgs(MessageType.TableStyleApplied).BubbleUp(c); };
            Cells.Insert(index, cell);
            cell.Parent = this;
            gel(cell);

            return cell;
        }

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
                    cells.Where(cell => cell != topLeftCell).ForEach(RemoveCell);
                }
            }

            return topLeftCell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<StatsTableCellViewModel> UnmergeCells(IList<StatsTableCellViewModel> cells)
        {
            using (new UndoTransaction(UndoRedoManager, "UnmergeCells"))
            {
                List<StatsTableCellViewModel> result = new List<StatsTableCellViewModel>();
                foreach (StatsTableCellViewModel cell in cells.Where(cell => cell.ColumnSpan > 1 || cell.RowSpan > 1))
                {
                    result.AddRange(RemoveCellConsiderSpan(cell, cell.Column, cell.Row));
                    cell.SetColumnSpan(1);
                    cell.SetRownSpan(1);
                    InsertCell(GetEstimatedCellIndex(cell.Column, cell.Row), cell);
                    result.Add(cell);
                }

                return result;
            }
        }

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
            return Cells.FirstOrDefault(c => c.Column == column && c.Row == row);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel ReplaceCell(StatsTableCellViewModel cell)
        {
            GetCells(new IntRect(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan)).ToList().ForEach(existingCell => RemoveCell(existingCell));
            AddCell(cell);
            return cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectCell(int column, int row, bool toSelect = true)
        {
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
            Cells.Where(c => c.Column >= minColumn && c.Row >= minRow && c.Column <= maxColumn && c.Row <= maxRow).ToList()
                .ForEach(c => c.IsSelected = toSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StatsTableCellViewModel> GetCells(IntRect bounds)
        {
            return GetCells(bounds.X, bounds.Y, bounds.Right - 1, bounds.Bottom - 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StatsTableCellViewModel> GetCells(int minColumn, int minRow, int maxColumn, int maxRow)
        {
            return Cells.Where(cell => cell.Column >= minColumn &&
                                       cell.Row >= minRow &&
                                       cell.Column + cell.ColumnSpan - 1 <= maxColumn &&
                                       cell.Row + cell.RowSpan - 1 <= maxRow);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnselectAllCells()
        {
            SelectedCells.ToList().ForEach(cell => cell.IsSelected = false);
            SelectedCells.Clear();
        }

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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel CreateNewCell(int column, int row)
        {
            return new StatsTableCellViewModel(this, new StatsTableCell(column, row, new TextCellContent()), UndoRedoManager, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StatsTableCellViewModel> GetWideCells()
        {
            return Cells.Where(cell => cell.ColumnSpan > 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColumnsCount(int count)
        {
            int buf = ger;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableViewModel>(viewModel => viewModel.SetColumnsCount(buf)), this, "");
            ColumnsCount = count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRowsCount(int count)
        {
            int buf = geq;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableViewModel>(viewModel => viewModel.SetRowsCount(buf)), this, "");
            RowsCount = count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCellsDefault(int startColumn, int startRow, int endColumn, int endRow)
        {
            return 
                Cells.Where(cell => cell.Column >= startColumn && cell.Column <= endColumn &&
                                    cell.Row >= startRow && cell.Row <= endRow)
                    .All((cell) => cell.DisplayOptions == null || cell.DisplayOptions.Background == null || cell.DisplayOptions.Background.IsTransparent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel FocusCell(int column, int row)
        {
            StatsTableCellViewModel cell = GetCell(column, row);
            cell.IsFocused = true;
            return cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatsTableCellViewModel GetTopRightCell(IList<StatsTableCellViewModel> cells)
        {
            int top = cells.Min(cell => cell.Row);
            return cells.Where(cell => cell.Row == top).WithMaxValue(cell => cell.Column);
        }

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

            SelectedCells.ForEach(cell => cell.IsDisplayOptionsMarkerShown = false);
            StatsTableCellOptions firstOptions = SelectedCells[0].DisplayOptions.GetModel();
            if (firstOptions.IsDefault() || SelectedCells.Any(cell => !firstOptions.EquivalentTo(cell.DisplayOptions.GetModel())))
            {
                return;
            }

            GetTopRightCell(SelectedCells).IsDisplayOptionsMarkerShown = true;
        }
    }
}
