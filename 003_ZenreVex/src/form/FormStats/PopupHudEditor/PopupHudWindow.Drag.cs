/*
 * Drives drag-to-resize of a postflop diagram cell in a stats table, and carries the drop position
 * of a dragged diagram. PostflopDiagramDragInfo is a protobuf-serializable payload whose
 * OnDragOver records the row and column of the table cell under the pointer.
 * ResizableCellContentController expects OnDragStarted first, which caches the starting cell
 * bounds. OnDragDelta then runs on each move and highlights the cells the resized content covers.
 * OnDragCompleted moves the content to the covered cell with the smallest Column + Row and merges
 * the covered cells.
 */
using System;
using System.Collections.Generic;
using Common;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using ZenreVex.Common;
using ZenreVex.Model;
using ProtoBuf;

namespace ZenreVex.PopupHudEditor
{
    [Serializable]
    [ProtoContract]
    public class PostflopDiagramDragInfo : IDependsOnDropTarget
    {
        [ProtoMember(1)]
        public PostflopDiagramCellContent Diagram;
        [ProtoMember(2)]
        public int Columns;
        [ProtoMember(3)]
        public int Rows;
        [ProtoMember(4)]
        public int DropColumn;
        [ProtoMember(5)]
        public int DropRow;

        public override string ToString()
        {
            return $"Into [{DropColumn},{DropRow}] Width={Columns} Height={Rows}";
        }

        public void OnDragOver(FrameworkElement dropTarget)
        {
            // The pointer may be over the cell element itself or over a child inside it, so the
            // cell is found by walking up to the nearest element whose DataContext is a
            // StatsTableCellViewModel. When the pointer is outside any cell, the previous drop
            // position is kept.
            var element = dropTarget.DataContext is StatsTableCellViewModel ? dropTarget : dropTarget.FindParentWithDataContext<StatsTableCellViewModel>();
            if (element == null) return;
            var cell = element.DataContext.Cast<StatsTableCellViewModel>();
            DropRow = cell.Row;
            DropColumn = cell.Column;
        }
    }

    public class ResizableCellContentController : IDragObserver
    {
        private IResizableCellContent _cellContent;
        /// <summary>
        /// Bounds of the starting cell in table coordinates, captured in OnDragStarted. Content
        /// bounds are local to that cell and are shifted by its X and Y so they can be compared
        /// with other cells' bounds.
        /// </summary>
        private Rect _cellSize;
        private List< StatsTableCellViewModel > _cellsToHighlight = new List<StatsTableCellViewModel>();
        public IResizableCellContent CellContent
        {
            get { return _cellContent; }
            set { _cellContent = value; }
        }

        private StatsTableViewModel ParentTable => CellContent.ParentCell.ParentTable;

        private StatsTableCellViewModel targetCell => CellContent.ParentCell;
        public void OnDragCompleted()
        {
            _cellsToHighlight.ForEach(x => x.IsHighLighted = false);
            // A size change under 12.5 in width and 9.5 in height counts as no resize, so the
            // content and any existing merge stay as they are. Highlights were already cleared
            // above.
            if (Math.Abs(CellContent.ResizingContainerBounds.Width - targetCell.ActualWidth) < 12.5  && Math.Abs(CellContent.ResizingContainerBounds.Height - targetCell.ActualHeight) < 9.5)
            {
                return;
            }

            var cellWidth = ParentTable.GetColumnActualWidth(targetCell.Column);
            var cellHeight = ParentTable.GetRowActualHeight(targetCell.Row);

            targetCell.ActualWidth = cellWidth;
            targetCell.ActualHeight = cellHeight;

            #region Best fit destination cell to merge with

            // The start cell's existing merge is undone first, and each freed cell gets its own
            // column width and row height back, before the new merge set is computed.
            foreach (var cell in ParentTable.UnmergeCells(new[]{targetCell}))
            {
                cell.ActualWidth = ParentTable.GetColumnActualWidth(cell.Column);
                cell.ActualHeight = ParentTable.GetRowActualHeight(cell.Row);
            }

            var allIntesectingCells = GetOccupiedCells(true);
            if (allIntesectingCells.Count <= 0) return;

            // The covered cell with the smallest Column + Row becomes the owner, e.g. for covered
            // cells (2,1), (3,1), (2,2) and (3,2) that is (2,1) with sum 3. If it differs from the
            // current parent, the old parent gets an empty text cell and the content moves to the
            // owner.
            var minCell = allIntesectingCells.WithMinValue(x => x.Column + x.Row );
            if (CellContent.ParentCell != minCell)
            {
                CellContent.ParentCell.SetContent(new TextCellContentViewModel(new TextCellContent(), CellContent.ParentCell.UndoRedoManager,CellContent, true));
                minCell.SetContent(CellContent as ViewModelBase);
            }

            ParentTable.MergeCells(allIntesectingCells);
            #endregion

            CellContent.SetParentCell(minCell);
            minCell.SetPadding(new Thickness(1));
            CellContent.Cast<PostflopDiagramCellContentViewModel>().ContainerMargin = default(Thickness);
        }

        public void OnDragStarted()
        {
            _cellSize = ParentTable.GetCellBounds(targetCell);
        }

        public void OnDragDelta()
        {
            var cellsToHightlight = GetOccupiedCells(false);

            // The highlight rectangle follows the drag only while the resized bounds stay inside
            // the starting cell, and it is shifted back to cell-local coordinates.
            var cellBounds = CellContent.ResizingContainerBounds.GetModel().Shift(_cellSize.X, _cellSize.Y);

            if (cellBounds.IsCoveredBy(_cellSize))
            {
                CellContent.HighlightingRectBounds = new RectViewModel( cellBounds.Shift(-_cellSize.X,-_cellSize.Y));
            }

            // Cells highlighted on the previous move but no longer covered are cleared before the
            // new set is highlighted and stored for the next move.
            _cellsToHighlight.Where(x => !cellsToHightlight.Contains(x)).ForEach( x => x.IsHighLighted = false);
            cellsToHightlight.ForEach(x => x.IsHighLighted = true);
            _cellsToHighlight = cellsToHightlight;
        }

        private List< StatsTableCellViewModel> GetOccupiedCells(bool includeStartCell)
        {
            var toCollect = new List<StatsTableCellViewModel>();
            var cellBounds = CellContent.ResizingContainerBounds.GetModel().Shift(_cellSize.X, _cellSize.Y);
            
            foreach (var cell in ParentTable.GetCellsIntersectingWith(cellBounds))
            {
                if (cell == targetCell && !includeStartCell) continue;
                var bounds = ParentTable.GetCellBounds( cell );
                // A cell counts as occupied only if its centre lies inside the content bounds, so
                // a cell clipped only at its edge is not taken.
                if(!cellBounds.Contains(bounds.Center())) continue;

                toCollect.Add(cell);

            }
            return toCollect;
        }
    }
}
