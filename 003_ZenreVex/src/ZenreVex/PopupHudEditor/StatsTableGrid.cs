/*
 * Grid panel that draws its own cell borders. Two dependency properties set the border brush and
 * thickness, and every arrange pass invalidates rendering. OnRender strokes an outer rectangle,
 * then one rectangle per child at the origin of that child's row and column. Children placed
 * outside the defined rows or columns are logged and skipped.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using LogLevel = Gurock.SmartInspect.Level;

namespace ZenreVex.PopupHudEditor
{
    public class StatsTableGrid : DynamicGrid
    {
        #region Static pr Fields

        public static readonly DependencyProperty GridBrushProperty;
        public static readonly DependencyProperty GridThicknessProperty;

        #endregion

        #region Constructors

        static StatsTableGrid()
        {
            // The defaults are a gray brush and a thickness of 0.4; OnRender strokes with half the
            // thickness, which is 0.2 by default.
            GridBrushProperty = DependencyProperty.Register("GridBrush", typeof(Brush), typeof(StatsTableGrid),
                new PropertyMetadata(Brushes.Gray));
            GridThicknessProperty = DependencyProperty.Register("GridThickness", typeof(double), typeof(StatsTableGrid),
                new PropertyMetadata(0.4));
        }

        #endregion

        public Brush GridBrush
        {
            get { return (Brush) GetValue(GridBrushProperty); }
            set { SetValue(GridBrushProperty, value); }
        }

        public double GridThickness
        {
            get { return (double) GetValue(GridThicknessProperty); }
            set { SetValue(GridThicknessProperty, value); }
        }

        #region Overrides

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            var res = base.ArrangeOverride(arrangeSize);
            // Forces OnRender after each layout pass so the borders follow new column widths and
            // row heights; otherwise borders drawn for the old sizes would stay on screen.
            InvalidateVisual();

            return res;
        }

        protected override void OnRender(DrawingContext dc)
        {
            double[] columnDefinitionMarginsOffsets;
            double[] rowDefinitionMarginsOffsets;

            columnDefinitionMarginsOffsets = new double[ColumnDefinitions.Count];
            rowDefinitionMarginsOffsets = new double[RowDefinitions.Count];

            // Running sums of the actual column widths give each column's left edge. For example,
            // widths 40, 60 and 50 give offsets 0, 40 and 100.
            double columnStartPixel = 0.0;
            for (int i = 0; i < ColumnDefinitions.Count; i++)
            {
                columnDefinitionMarginsOffsets[i] = columnStartPixel;
                columnStartPixel += ColumnDefinitions[i].ActualWidth;
            }

            // Calcuate all of the row definition margin offsets
            double rowStartPixel = 0.0;
            for (int i = 0; i < RowDefinitions.Count; i++)
            {
                rowDefinitionMarginsOffsets[i] = rowStartPixel;
                rowStartPixel += RowDefinitions[i].ActualHeight;
            }

            #region Left edge

            // The pen is half as wide as GridThickness, and the same pen draws both the outer
            // frame and every child rectangle.
            Pen borderPen = new Pen(GridBrush, GridThickness / 2);
            dc.DrawRectangle(
                null,
                borderPen,
                new Rect(0, 0, RenderSize.Width, RenderSize.Height));

            #endregion

            foreach (UIElement child in Children)
            {
                int childColumn = Grid.GetColumn(child);

                int childRow = Grid.GetRow(child);

                // Grid.GetColumn returns the attached value even when it goes past the defined
                // columns, so indexing the offsets would throw. Such children are logged and get
                // no border. With no ColumnDefinitions the array is empty, so every child is
                // skipped here.
                if (columnDefinitionMarginsOffsets.Length <= childColumn)
                {
                    LogSessions.Main.LogErrorUnqiue($"in StatsTableGrid.OnRender, cell.Column = {childColumn} is out of possible range {columnDefinitionMarginsOffsets.Length}");
                    continue;
                }

                if (rowDefinitionMarginsOffsets.Length <= childRow)
                {
                    LogSessions.Main.LogErrorUnqiue($"in StatsTableGrid.OnRender, cell.Row = {childRow} is out of possible range {rowDefinitionMarginsOffsets.Length}");
                    continue;
                }

                // The rectangle takes the child's own RenderSize, not the size of its cell, so a
                // child that spans several cells or is smaller than its cell gets a border
                // matching the child.
                dc.DrawRectangle(null, borderPen,
                    new Rect(new Point(columnDefinitionMarginsOffsets[Grid.GetColumn(child)], rowDefinitionMarginsOffsets[Grid.GetRow(child)]),
                        child.RenderSize));
            }

            base.OnRender(dc);
        }

        #endregion
    }
}
