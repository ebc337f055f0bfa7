using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// Grid whose rows and columns are set by the code that fills it: as many sized to their content as
    /// RowsCount and ColumnsCount say (the editor's stats table binds them to its table's counts).
    /// </summary>
    public class DynamicGrid : Grid
    {
        public static readonly DependencyProperty RowsCountProperty = DependencyProperty.Register(nameof(RowsCount), typeof(int),
            typeof(DynamicGrid), new PropertyMetadata(0, OnCountChanged));

        public static readonly DependencyProperty ColumnsCountProperty = DependencyProperty.Register(nameof(ColumnsCount), typeof(int),
            typeof(DynamicGrid), new PropertyMetadata(0, OnCountChanged));

        public int RowsCount
        {
            get => (int)GetValue(RowsCountProperty);
            set => SetValue(RowsCountProperty, value);
        }

        public int ColumnsCount
        {
            get => (int)GetValue(ColumnsCountProperty);
            set => SetValue(ColumnsCountProperty, value);
        }

        private static void OnCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (DynamicGrid)d;
            grid.RowDefinitions.Clear();
            grid.ColumnDefinitions.Clear();
            grid.AddRows(grid.RowsCount, GridLength.Auto).AddColumns(grid.ColumnsCount, GridLength.Auto);
        }
    }
}
