/*
 * When the grid's items source binding updates, subscribes to the bound collection's changes; on
 * each change it makes the first column recompute its star width.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Data;
using Common;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for HandsDataGrid.xaml
    /// </summary>
    public partial class HandsDataGrid : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RootDataGrid_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            if (RootDataGrid.ItemsSource != null)
                RootDataGrid.ItemsSource.Cast<ObservableCollection<HandInTabsData>>().CollectionChanged += HandsDataGrid_CollectionChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandsDataGrid_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Collapsing the column and forcing a layout pass before restoring one star makes WPF
            // measure it afresh, so it refills the space left after the rows change.
            RootDataGrid.Columns[0].Width = 0;
            RootDataGrid.UpdateLayout();

            RootDataGrid.Columns[0].Width = new DataGridLength (1, DataGridLengthUnitType.Star);
        }
    }
}
