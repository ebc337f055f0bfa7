using System.ComponentModel;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    public partial class HandsDataGrid
    {
        /// <summary>A header's click sorts all the tab's hands (loaded or not) by its column, the other way than the tab's current sort by it.</summary>
        private void RootDataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;
            HandsTabViewModel tab = (HandsTabViewModel)DataContext;
            ListSortDirection direction;

            switch (e.Column.SortMemberPath)
            {
                case nameof(HandInTabsData.NetWon):
                    tab.NetWonSortDirection = direction = Reversed(tab.NetWonSortDirection);
                    break;
                case nameof(HandInTabsData.EvNetWon):
                    tab.EvNetWonSortDirection = direction = Reversed(tab.EvNetWonSortDirection);
                    break;
                default:
                    tab.DatePlayerSortDirection = direction = Reversed(tab.DatePlayerSortDirection);
                    break;
            }

            foreach (DataGridColumn column in RootDataGrid.Columns)
                column.SortDirection = column == e.Column ? direction : (ListSortDirection?)null;
        }

        private static ListSortDirection Reversed(ListSortDirection? direction)
        {
            return direction == ListSortDirection.Descending ? ListSortDirection.Ascending : ListSortDirection.Descending;
        }
    }
}
