using System.Windows.Controls;

namespace ZenreVex.FilterEditor
{
    public partial class AvailableFilterGroupsView
    {
        /// <summary>The groups selected in the list are the list view model's selected items.</summary>
        private void GroupsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((AvailableFilterGroupsViewModel)DataContext).SelectedItems = ((ListBox)sender).SelectedItems;
        }
    }
}
