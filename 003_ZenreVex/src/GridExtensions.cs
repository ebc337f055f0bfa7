/*
 * Fluent helpers for building WPF Grid layouts in code. They append row and column definitions,
 * place elements through the Grid attached properties, and return the grid or the placed element
 * so calls can be chained. Add is the core placement step, and AddChild and
 * AddHorizontalStackPanel build on it. Placing an element does not create rows or columns, so
 * callers add definitions first or use AddMinimumRowsAndColumns to grow the grid to fit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Common
    {
    public static partial class GridExtensions
        {
        /// <summary>
        /// Appends count identical columns, so a count of zero or less adds nothing. The same grid
        /// is returned so that AddColumns(...).AddRows(...) can chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Grid AddColumns(this Grid grid, int count, GridLength width, double minWidth = 0)
            {
            for (var i = 0; i < count; i++)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = width, MinWidth = minWidth });

            return grid;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Grid AddRows(this Grid grid, int count, GridLength height, double minHeight = 0)
            {
            for (var i = 0; i < count; i++)
                grid.RowDefinitions.Add(new RowDefinition { Height = height, MinHeight = minHeight });

            return grid;
            }

        /// <summary>
        /// Rows added here keep the RowDefinition defaults, a Height of one star, so they share
        /// leftover space equally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Grid AddRows(this Grid grid, int count)
            {
            for(var i = 0; i < count; i++)
                grid.RowDefinitions.Add(new RowDefinition());

            return grid;
            }

        /// <summary>
        /// With the defaults this adds a single Auto row. The height number only matters for Star
        /// or Pixel: AddRow(GridUnitType.Star, 2) gives a row twice as tall as a 1* row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Grid AddRow(this Grid grid, GridUnitType gridUnitType = GridUnitType.Auto, int height = 1)
            {
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, gridUnitType) });
            return grid;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Grid AddColumn(this Grid grid, GridUnitType gridUnitType = GridUnitType.Auto, int width = 1)
            {
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, gridUnitType) });
            return grid;
            }

        /// <summary>
        /// A null grid or element is ignored and the grid is returned unchanged. Both spans are
        /// always written, so a span set earlier on the element goes back to 1 unless it is passed
        /// again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Grid Add(this Grid grid, UIElement el, int column, int row, double margin = 0, int columnSpan = 1, int rowSpan = 1)
            {
            if (grid != null && el != null)
                {
                Grid.SetColumn(el, column);
                Grid.SetRow(el, row);
                Grid.SetColumnSpan(el, columnSpan);
                Grid.SetRowSpan(el, rowSpan);
                // Margin is set only on a FrameworkElement and only when IsAlmostEqual does not
                // report it as zero, so a zero margin keeps whatever Margin the element already
                // had.
                if (el is FrameworkElement elem && !margin.IsAlmostEqual(0))
                    elem.Margin = new Thickness(margin);
                grid.Children.Add(el);
                }

            return grid;
            }

        /// <summary>
        /// Uses the same placement as Add but returns the element, so a caller can create it, place
        /// it and keep a typed reference in one expression.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T AddChild<T>(this Grid grid, T el, int column, int row, double margin = 0, int columnSpan = 1, int rowSpan = 1)
            where T : UIElement
            {
            grid.Add(el, column, row, margin, columnSpan, rowSpan);
            return el;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StackPanel AddHorizontalStackPanel(this Grid grid, int column, int row, int columnSpan = 1)
            {
            var panel = new StackPanel {Orientation = Orientation.Horizontal};
            // No margin is passed, so the panel keeps its default zero Margin.
            grid.AddChild(panel, column, row, columnSpan: columnSpan);
            return panel;
            }

        /// <summary>
        /// Grows the grid until the zero-based cell (row, col) exists: row 2 and col 3 ensure at
        /// least 3 rows and 4 columns. Existing definitions are never removed or changed. The
        /// parameters come in the order row, col, unlike Add's column, row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddMinimumRowsAndColumns(this Grid grid, int row, int col)
            {
            while (grid.ColumnDefinitions.Count < col + 1)
                grid.ColumnDefinitions.Add(new ColumnDefinition());

            while (grid.RowDefinitions.Count < row + 1)
                grid.RowDefinitions.Add(new RowDefinition());
            }

        /// <summary>
        /// Parameters are col then row. The attached values take effect only once the element sits
        /// inside a Grid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIElement SetRowAndColumn(this UIElement el, int col, int row)
            {
            Grid.SetRow(el, row);
            Grid.SetColumn(el, col);
            return el;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIElement SetGridSpan(this UIElement el, int columnSpan, int rowSpan = 1)
            {
            Grid.SetColumnSpan(el, columnSpan);
            Grid.SetRowSpan(el, rowSpan);
            return el;
            }

        /// <summary>
        /// Removes the children first, then the row and column definitions, leaving an empty grid
        /// ready to rebuild.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearAll(this Grid grid)
            {
            grid.Children.Clear();
            grid.RowDefinitions.Clear();
            grid.ColumnDefinitions.Clear();
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<UIElement> ChildrenEnamerable(this Grid grid)
            {
            // Cast lets the non-generic Children collection be used with LINQ. It is evaluated
            // lazily, so it reflects Children at the time of enumeration.
            return grid.Children.Cast<UIElement>();
            }

        /// <summary>
        /// Sets MinWidth on an existing definition and returns that definition, for use in chains.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ColumnDefinition WithMinWidth(this ColumnDefinition columnDefinition, double minWidth)
            {
            columnDefinition.MinWidth = minWidth;
            return columnDefinition;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RowDefinition WithMinHeight(this RowDefinition rowDefinition, double minHeight)
            {
            rowDefinition.MinHeight = minHeight;
            return rowDefinition;
            }
        }
    }
