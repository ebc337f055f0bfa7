/*
 * Computes the border thickness of one stats table cell from the chosen border type and from which
 * of its four sides touch another cell. Every type except All and NoBoder first scans the other
 * cells with the four neighbour tests. Each side is then turned into a flag, and the flags are
 * scaled by EdgeValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using Common;
using ZenreVex.Common;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.PopupHudEditor
{
    public class StatsTableBorderHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Thickness GetBorderThickness(StatsTableCellViewModel cell, IList<StatsTableCellViewModel> cells, BorderOptions options)
        {
            // All returns a uniform EdgeValue right away, without scanning for neighbours.
            if (options.BorderType == BorderTypes.All)
                return new Thickness(options.EdgeValue);

            var leftNeighbourExist = false;
            var topNeighbourExist = false;
            var rightNeighbourExist = false;
            var bottomNeighbourExist = false;

            // With ||, once a side has found a neighbour its test is skipped for the remaining
            // cells. An empty list leaves all four flags false.
            foreach (var possibleNeigbour in cells.NotEqual(cell))
            {
                leftNeighbourExist = leftNeighbourExist || IsCellNeighbourOnLeft(cell, possibleNeigbour);
                topNeighbourExist = topNeighbourExist || IsCellNeighbourOnTop(cell, possibleNeigbour);
                rightNeighbourExist = rightNeighbourExist || IsCellNeighbourOnRight(cell, possibleNeigbour);
                bottomNeighbourExist = bottomNeighbourExist || IsCellNeighbourOnBottom(cell, possibleNeigbour);
            }

            if (options.BorderType == BorderTypes.Outer)
                return ThicknessHelper.Create(!leftNeighbourExist, !topNeighbourExist, !rightNeighbourExist, !bottomNeighbourExist).Multiply(options.EdgeValue);
            if (options.BorderType == BorderTypes.LeftOnly)
                return ThicknessHelper.Create(!leftNeighbourExist, false, false, false).Multiply(options.EdgeValue);
            if (options.BorderType == BorderTypes.TopOnly)
                return ThicknessHelper.Create(false, !topNeighbourExist, false, false).Multiply(options.EdgeValue);
            if (options.BorderType == BorderTypes.RightOnly)
                return ThicknessHelper.Create(false, false, !rightNeighbourExist, false).Multiply(options.EdgeValue);
            if (options.BorderType == BorderTypes.BottomOnly)
                return ThicknessHelper.Create(false, false, false, !bottomNeighbourExist).Multiply(options.EdgeValue);
            if (options.BorderType == BorderTypes.Inner)
                return ThicknessHelper.Create(leftNeighbourExist, topNeighbourExist, rightNeighbourExist, bottomNeighbourExist).Multiply(options.EdgeValue);
            if (options.BorderType == BorderTypes.NoBoder)
                return new Thickness();

            // Any BorderTypes value not handled above ends here with NotImplementedException.
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCellNeighbourOnLeft(StatsTableCellViewModel cell, StatsTableCellViewModel possibleNeighbourCell)
        {
            // Adjacency needs the neighbour's end column, Column + ColumnSpan, to equal this
            // cell's Column. For example, a neighbour at column 1 with span 2 touches a cell at
            // column 3. The row extents, built as Range(Row, Row + RowSpan), must also satisfy
            // Overlaps or IsOverlappedBy.
            return possibleNeighbourCell.Column + possibleNeighbourCell.ColumnSpan == cell.Column &&
                   (new Range(cell.Row, cell.Row + cell.RowSpan).Overlaps(new Range(possibleNeighbourCell.Row, possibleNeighbourCell.Row + possibleNeighbourCell.RowSpan)) ||
                    new Range(cell.Row, cell.Row + cell.RowSpan).IsOverlappedBy(new Range(possibleNeighbourCell.Row, possibleNeighbourCell.Row + possibleNeighbourCell.RowSpan)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCellNeighbourOnTop(StatsTableCellViewModel cell, StatsTableCellViewModel possibleNeighbourCell)
        {
            // Same test as the left one with rows and columns swapped: the neighbour's end row
            // must equal this cell's Row, and the column extents are compared.
            return possibleNeighbourCell.Row + possibleNeighbourCell.RowSpan == cell.Row &&
                   (new Range(cell.Column, cell.Column + cell.ColumnSpan).Overlaps(new Range(possibleNeighbourCell.Column, possibleNeighbourCell.Column + possibleNeighbourCell.ColumnSpan)) ||
                    new Range(cell.Column, cell.Column + cell.ColumnSpan).IsOverlappedBy(new Range(possibleNeighbourCell.Column, possibleNeighbourCell.Column + possibleNeighbourCell.ColumnSpan)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCellNeighbourOnRight(StatsTableCellViewModel cell, StatsTableCellViewModel possibleNeighbourCell)
        {
            // Right is the mirror of left: this cell's end column must equal the neighbour's
            // Column.
            return cell.Column + cell.ColumnSpan == possibleNeighbourCell.Column &&
                   (new Range(cell.Row, cell.Row + cell.RowSpan).Overlaps(new Range(possibleNeighbourCell.Row, possibleNeighbourCell.Row + possibleNeighbourCell.RowSpan)) ||
                    new Range(cell.Row, cell.Row + cell.RowSpan).IsOverlappedBy(new Range(possibleNeighbourCell.Row, possibleNeighbourCell.Row + possibleNeighbourCell.RowSpan)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCellNeighbourOnBottom(StatsTableCellViewModel cell, StatsTableCellViewModel possibleNeighbourCell)
        {
            // Bottom is the mirror of top: this cell's end row must equal the neighbour's Row.
            return cell.Row + cell.RowSpan == possibleNeighbourCell.Row &&
                   (new Range(cell.Column, cell.Column + cell.ColumnSpan).Overlaps(new Range(possibleNeighbourCell.Column, possibleNeighbourCell.Column + possibleNeighbourCell.ColumnSpan)) ||
                    new Range(cell.Column, cell.Column + cell.ColumnSpan).IsOverlappedBy(new Range(possibleNeighbourCell.Column, possibleNeighbourCell.Column + possibleNeighbourCell.ColumnSpan)));
        }
    }
}
