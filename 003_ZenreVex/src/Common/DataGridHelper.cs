/*
 * Attached properties let bound data drive a WPF DataGrid. BindableColumns copies an observable
 * column collection into the grid's Columns and then replays each later change to that collection.
 * AllowCustomSort hooks the grid's Sorting event, so a column carrying a CustomSorter orders the
 * grid's ListCollectionView through that sorter and flips direction on each header click.
 * SortingColumnId marks the column whose ColumnId matches as sorted descending, and applies that
 * sort again whenever the grid's ItemsSource is replaced. SubscribedOnItemsChanged records that
 * one-time subscription, and ToSortInUIThread decides whether a SortDescription is actually added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZenreVex.Common
{
    public class DataGridHelper
    {
        public static readonly DependencyProperty BindableColumnsProperty =
            DependencyProperty.RegisterAttached("BindableColumns", typeof (ObservableCollection<DataGridColumn>), typeof (DataGridHelper),
                new UIPropertyMetadata(new ObservableCollection<DataGridColumn>(), BindableColumnsPropertyChanged));

        private static void BindableColumnsPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var dataGrid = obj as DataGrid;
            var columns = args.NewValue as ObservableCollection<DataGridColumn>;
            // Existing columns are dropped first, so the grid ends up holding exactly the new
            // collection's columns in its order. A null new value leaves the grid with no columns.
            dataGrid.Columns.Clear();
            if (columns == null)
                return;
            foreach (var column1 in columns)
            {
                dataGrid.Columns.Add(column1);
            }
            // From here on the grid follows the collection change by change. Each action is
            // replayed on dataGrid.Columns by item or by index, which keeps both lists in the same
            // order.
            columns.CollectionChanged += delegate(object sender, NotifyCollectionChangedEventArgs e2)
            {
                var e = e2;
                // Reset empties the grid's columns and then adds whatever NewItems the event
                // carries.
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    dataGrid.Columns.Clear();
                    if (e.NewItems != null)
                    {
                        foreach (var column in e.NewItems)
                        {
                            dataGrid.Columns.Add((DataGridColumn) column);
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var column in e.NewItems)
                    {
                        dataGrid.Columns.Add((DataGridColumn) column);
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Move)
                {
                    // Move relies on the two lists sharing order, so the same indexes apply to the
                    // grid. For example, moving index 0 to 2 in the collection moves the grid's
                    // first column to third place.
                    dataGrid.Columns.Move(e.OldStartingIndex, e.NewStartingIndex);
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    // Removal matches columns by the removed instances rather than by index.
                    foreach (var column in e.OldItems)
                        dataGrid.Columns.Remove((DataGridColumn) column);
                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    // Replace writes only the first new item, at the index the collection reports.
                    dataGrid.Columns[e.NewStartingIndex] = e.NewItems[0] as DataGridColumn;
                }
            };
        }

        public static void SetBindableColumns(DependencyObject element,
            ObservableCollection<DataGridColumn> value)
        {
            element.SetValue(BindableColumnsProperty, value);
        }

        public static ObservableCollection<DataGridColumn> GetBindableColumns(
            DependencyObject element)
        {
            return (ObservableCollection<DataGridColumn>) element.GetValue(BindableColumnsProperty);    
        }

        /// <summary>
        /// Attached per column, not per grid. OnSorting reads it to choose the comparer for that
        /// column's header click.
        /// </summary>
        public static readonly DependencyProperty CustomSorterProperty =
            DependencyProperty.RegisterAttached("CustomSorter", typeof (ICustomSorter), typeof (DataGridHelper));


        public static ICustomSorter GetCustomSorter(DataGridColumn gridColumn)
        {
            return (ICustomSorter)gridColumn.GetValue(CustomSorterProperty);
        }

        public static void SetCustomSorter(DataGridColumn gridColumn, ICustomSorter value)
        {
            gridColumn.SetValue(CustomSorterProperty, value);
        }

        #region Allow Custom Sort

        public static readonly DependencyProperty AllowCustomSortProperty =
            DependencyProperty.RegisterAttached("AllowCustomSort", typeof (bool), typeof (DataGridHelper),
                new UIPropertyMetadata(false, AllowCustomSortChanged));

        public static bool GetAllowCustomSort(DataGrid grid)
        {
            return (bool) grid.GetValue(AllowCustomSortProperty);
        }

        public static void SetAllowCustomSort(DataGrid grid, bool value)
        {
            grid.SetValue(AllowCustomSortProperty, value);
        }

        private static void AllowCustomSortChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var grid = obj as DataGrid;
            if (grid == null)
                return;

            var oldValue = (bool) args.OldValue;
            var newValue = (bool) args.NewValue;

            // The property system raises this only when the value differs. A false-to-true change
            // subscribes, and any other change is true-to-false and unsubscribes, so this property
            // adds the handler at most once per grid.
            if (!oldValue && newValue)
            {
                grid.Sorting += OnSorting;
            }
            else
            {
                grid.Sorting -= OnSorting;
                return;
            }
        }

        private static void OnSorting(object sender, DataGridSortingEventArgs args)
        {
            var grid = sender as DataGrid;

            // A grid may still carry the handler after the flag was cleared, so the flag is read
            // again before doing anything.
            if (grid == null || !GetAllowCustomSort(grid))
                return;

            // This check runs before the column's sorter is looked up. On such a grid, any header
            // click throws, even for a column without a CustomSorter.
            var listView = grid.ItemsSource as ListCollectionView;
            if (listView == null)
                throw new Exception("The DataGrid's ItemsSource property must be of type, " +
                                    "ListCollectionView");

            var customSorter = GetCustomSorter(args.Column);
            // Handled stays false here, so the DataGrid's built-in sort runs for columns without a
            // sorter.
            if (customSorter == null)
                return;

            // Marking the event handled stops the DataGrid from applying its own SortDescriptions
            // on top of the custom order.
            args.Handled = true;
            // Anything other than Ascending, including no direction yet, becomes Ascending, and
            // Ascending becomes Descending. For example, clicks go null → Ascending → Descending →
            // Ascending.
            var direction = (args.Column.SortDirection != ListSortDirection.Ascending) ?
                                ListSortDirection.Ascending : 
                                ListSortDirection.Descending;

            // The header arrow and the sorter get the same direction, so the comparer orders items
            // the way the arrow shows.
            args.Column.SortDirection = customSorter.SortDirection = direction;
            // Assigning CustomSort makes the ListCollectionView re-sort its items with the sorter.
            listView.CustomSort = customSorter;
        }

        #endregion //Allow Custom Sort


        #region Sorting Avalon's datagrid by SortingColumnId

        /// <summary>
        /// A string tag on a column. SortItemsInDataGrid compares it with the grid's
        /// SortingColumnId to find the column to sort.
        /// </summary>
        public static readonly DependencyProperty ColumnIdProperty =
            DependencyProperty.RegisterAttached("ColumnId", typeof(string),
                typeof(DataGridHelper), new PropertyMetadata());

        public static string GetColumnId(DependencyObject obj)
        {
            return (string)obj.GetValue(ColumnIdProperty);
        }

        public static void SetColumnId(DependencyObject obj, string value)
        {
            obj.SetValue(ColumnIdProperty, value);
        }

        public static readonly DependencyProperty SortingColumnIdProperty =
            DependencyProperty.RegisterAttached("SortingColumnId", typeof(string),
                typeof(DataGridHelper), new FrameworkPropertyMetadata(null, SortingColumnIdChanged));

        public static string GetSortingColumnId(DependencyObject obj)
        {
            return (string)obj.GetValue(SortingColumnIdProperty);
        }

        public static void SetSortingColumnId(DependencyObject obj, string value)
        {
            obj.SetValue(SortingColumnIdProperty, value);
        }

        /// <summary>
        /// Per-grid flag that keeps the ItemsSource change listener from being added more than
        /// once.
        /// </summary>
        public static readonly DependencyProperty SubscribedOnItemsChangedProperty =
            DependencyProperty.RegisterAttached("SubscribedOnItemsChanged", typeof(bool),
                typeof(DataGridHelper), new PropertyMetadata(false));

        public static bool GetSubscribedOnItemsChanged(DependencyObject obj)
        {
            return (bool)obj.GetValue(SubscribedOnItemsChangedProperty);
        }

        public static void SetSubscribedOnItemsChanged(DependencyObject obj, bool value)
        {
            obj.SetValue(SubscribedOnItemsChangedProperty, value);
        }

        /// <summary>
        /// Defaults to true. When it is false, only the header arrow is set and no SortDescription
        /// is added.
        /// </summary>
        public static readonly DependencyProperty ToSortInUIThreadProperty =
            DependencyProperty.RegisterAttached("ToSortInUIThread", typeof(bool),
                typeof(DataGridHelper), new PropertyMetadata(true));

        public static bool GetToSortInUIThread(DependencyObject obj)
        {
            return (bool)obj.GetValue(ToSortInUIThreadProperty);
        }

        public static void SetToSortInUIThread(DependencyObject obj, bool value)
        {
            obj.SetValue(ToSortInUIThreadProperty, value);
        }

        private static void SortingColumnIdChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var dataGrid = (DataGrid)sender;
            // The first change on a grid subscribes, through the ItemsSource property descriptor,
            // to ItemsSource value changes. The flag prevents a second subscription on later id
            // changes.
            if (!GetSubscribedOnItemsChanged(dataGrid))
            {
                DependencyPropertyDescriptor.FromProperty(
                    ItemsControl.ItemsSourceProperty, typeof(DataGrid))
                    ?.AddValueChanged(dataGrid, DataGridOnItemsChanged);

                SetSubscribedOnItemsChanged(dataGrid, true);
            }

            // Sorting is applied only when the new id differs from the old one.
            if (args.OldValue != args.NewValue)
                SortItemsInDataGrid(dataGrid, (string)args.NewValue);
        }

        /// <summary>
        /// A new ItemsSource brings its own view without the earlier sort, so the stored id is
        /// applied again. If no id is set, nothing happens.
        /// </summary>
        private static void DataGridOnItemsChanged(object sender, EventArgs eventArgs)
        {
            var dataGrid = (DataGrid)sender;
            if (GetSortingColumnId(dataGrid) != null)
                SortItemsInDataGrid(dataGrid, GetSortingColumnId(dataGrid));
        }

        private static void SortItemsInDataGrid(DataGrid dataGrid, string sortingColumnId)
        {
            // Earlier descriptions are cleared, so at most the selected id's column orders the
            // items.
            dataGrid.Items.SortDescriptions.Clear();
            foreach (var column in dataGrid.Columns)
            {
                // Plain string equality, so a null sortingColumnId also matches every column that
                // has no ColumnId.
                if (GetColumnId(column) == sortingColumnId)
                {
                    if (GetToSortInUIThread(dataGrid))
                    {
                        // For example, with column ids "a" and "b" and sortingColumnId "b", only
                        // column "b" adds a descending SortDescription on its SortMemberPath.
                        dataGrid.Items.SortDescriptions.Add(new SortDescription(column.SortMemberPath,
                            ListSortDirection.Descending));
                    }
                    column.SortDirection = ListSortDirection.Descending;
                }
                else
                {
                    // Every non-matching column loses its arrow, so only the matched column shows
                    // a sort direction.
                    column.SortDirection = null;
                }
            }
        }
        #endregion
    }
}
