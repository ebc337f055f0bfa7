using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace ZenreVex.Common
{
    public class DataGridColumnsCollection : ObservableCollection<DataGridColumn>
    {
        public DataGridColumnsCollection()
        {
        }
    }

    public class ListDataGridView : Control
    {
        #region Public Fields

        // DependencyProperty for the Title of the ListDataGridView
        // Must be of type string
        public static readonly DependencyProperty TitleProperty;

        // DependencyProperty for the Name of the add new item button
        // Must be of type string
        public static readonly DependencyProperty AddButtonNameProperty;

        // DependencyProperty for the Columns of the grid
        // Must be of type DataGridColumnsCollection
        public static readonly DependencyProperty ColumnsProperty;

        // DependencyProperty to toggle the Col sorting
        // Must be of type bool
        public static readonly DependencyProperty CanUserSortColumnsProperty;

        // DependencyProperty to toggle the IsReadOnly of the grid
        // Must be of type bool
        public static readonly DependencyProperty IsReadOnlyProperty;

        // DependencyProperty to toggle the visibility of the columns if no items are present within the grid
        // Must be of type bool
        public static readonly DependencyProperty HideColumnsIfItemsEmptyProperty;

        // DependencyProperty to toggle the visibility of the add button
        // Must be of type bool
        public static readonly DependencyProperty ShowAddButtonProperty;

        // DependencyProperty to set the minimum height of the grid
        // Must be of type double
        public static readonly DependencyProperty GridMinHeightProperty;

        #endregion Public Fields

        private bool isInitialized;

        #region Public Properties

        public DataGrid DataGrid
        {
            get
            {
                return GetTemplateChild("PART_DataGrid") as DataGrid;
            }
        }

        // Binding is done to the TitleProperty dependency property in the XAML
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        // Binding is done to the AddButtonNameProperty dependency property in the XAML
        public string AddButtonName
        {
            get { return (string)GetValue(AddButtonNameProperty); }
            set { SetValue(AddButtonNameProperty, value); }
        }

        // Binding is done to the ColumnsProperty dependency property in the XAML
        public DataGridColumnsCollection Columns
        {
            get { return (DataGridColumnsCollection)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        // Binding is done to the CanUserSortColumnsProperty dependency property in the XAML
        public bool CanUserSortColumns
        {
            get { return (bool)GetValue(CanUserSortColumnsProperty); }
            set { SetValue(CanUserSortColumnsProperty, value); }
        }

        // Binding is done to the IsReadOnlyProperty dependency property in the XAML
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        // Binding is done to the HideColumnsIfItemsEmptyProperty dependency property in the XAML
        public bool HideColumnsIfItemsEmpty
        {
            get { return (bool)GetValue(HideColumnsIfItemsEmptyProperty); }
            set { SetValue(HideColumnsIfItemsEmptyProperty, value); }
        }

        // Binding is done to the ShowAddButtonProperty dependency property in the XAML
        public bool ShowAddButton
        {
            get { return (bool)GetValue(ShowAddButtonProperty); }
            set { SetValue(ShowAddButtonProperty, value); }
        }

        // Binding is done to the GridMinHeightProperty dependency property in the XAML
        public double GridMinHeight
        {
            get { return (double)GetValue(GridMinHeightProperty); }
            set { SetValue(GridMinHeightProperty, value); }
        }

        #endregion Public Properties

        #region Public Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        #endregion Public Methods

        #region Constructors

        public ListDataGridView()
        {
        }

        // Static constructor is just used for the dependency properties. No methods or events are used within.
        static ListDataGridView()
        {
            TitleProperty = DependencyProperty.Register("Title", typeof(string),
                typeof(ListDataGridView), new PropertyMetadata(null));

            AddButtonNameProperty = DependencyProperty.Register("AddButtonName", typeof(string),
                typeof(ListDataGridView), new PropertyMetadata(null));

            ColumnsProperty = DependencyProperty.Register("Columns", typeof(DataGridColumnsCollection),
                typeof(ListDataGridView), new PropertyMetadata(null));

            CanUserSortColumnsProperty = DependencyProperty.Register("CanUserSortColumns", typeof(bool),
                typeof(ListDataGridView), new PropertyMetadata(true));

            IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool),
                typeof(ListDataGridView), new PropertyMetadata(true));

            HideColumnsIfItemsEmptyProperty = DependencyProperty.Register("HideColumnsIfItemsEmpty", typeof(bool),
                typeof(ListDataGridView), new PropertyMetadata(true));

            ShowAddButtonProperty = DependencyProperty.Register("ShowAddButton", typeof(bool),
                typeof(ListDataGridView), new PropertyMetadata(true));

            GridMinHeightProperty = DependencyProperty.Register("GridMinHeight", typeof(double),
                typeof(ListDataGridView), new PropertyMetadata((double)0));
        }

        #endregion Constructors
    }
}
