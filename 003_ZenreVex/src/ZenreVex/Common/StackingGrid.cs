using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public class StackingGrid : Grid
    {
        private List<UIElement>[][] cells;

        /// <summary>
        /// Measures the Grid based on its content.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            Size newDesiredSize = new Size();

            // set up holding area to calculate the constraints of each cell
            // we use this to determine the size of the columns.
            cells = new List<UIElement>[RowDefinitions.Count][];
            for (int i = 0; i < RowDefinitions.Count; i++)
            {
                cells[i] = new List<UIElement>[ColumnDefinitions.Count];
            }

            Size noConstraint = new Size(double.PositiveInfinity, double.PositiveInfinity);
            // go through children to determined desired width and height
            //  also will hold on to cell stuff for arrangement
            foreach (UIElement child in this.Children)
            {
                // measure child with infinite size
                child.Measure(noConstraint);
                var row = Grid.GetRow(child);
                var col = Grid.GetColumn(child);
                if (row >= RowDefinitions.Count)
                    row = RowDefinitions.Count - 1;
                if (col >= ColumnDefinitions.Count)
                    col = ColumnDefinitions.Count - 1;
                if (row < 0 || col < 0)
                    continue;
                List<UIElement> cell = cells[row][col];
                if (cell != null)
                    cell.Add(child);
                else
                    cells[row][col] = new List<UIElement>() { child };
            }

            // calculate the rows
            for (int i = 0; i < RowDefinitions.Count; i++)
            {
                // determine row height
                Size cellSize = new Size();
                for (int j = 0; j < ColumnDefinitions.Count; j++)
                {
                    List<UIElement> cell = cells[i][j];
                    if (cell != null)
                    {
                        cellSize.Width += cell.Sum(x => x.DesiredSize.Width);
                        cellSize.Height = Math.Max(cellSize.Height, cell.MaxOrDefault(x => x.DesiredSize.Height));
                    }
                }

                // set row width
                newDesiredSize.Width = Math.Max(newDesiredSize.Width, cellSize.Width);

                // add up height for final size
                newDesiredSize.Height += cellSize.Height;
            }

            return newDesiredSize;
        }

        /// <summary>
        /// Arranges the children within the Grid.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            double y = 0; // track row
            double maxWidth = 0;           // track highest row width

            for (int i = 0; i < RowDefinitions.Count; i++)
            {
                IEnumerable<UIElement> rowChildren = cells[i].NotNull().SelectMany(x => x).NotNull();

                // get row height
                Size cellSize = new Size(0, rowChildren.MaxOrDefault(x => x.DesiredSize.Height));

                // arrange children in row
                if (cellSize.Height > 0)
                {
                    using (IEnumerator<UIElement> iterator = rowChildren.GetEnumerator())
                    {
                        while (iterator.MoveNext())
                        {
                            var child = iterator.Current;
                            child.Arrange(new Rect(cellSize.Width, y, child.DesiredSize.Width, cellSize.Height));
                            cellSize.Width += child.DesiredSize.Width;
                        }
                    }

                    // track rows
                    y += cellSize.Height;

                    // track maximum row width
                    maxWidth = Math.Max(maxWidth, cellSize.Width);
                }
            }

            return new Size(maxWidth, y);
        }
    }
}
