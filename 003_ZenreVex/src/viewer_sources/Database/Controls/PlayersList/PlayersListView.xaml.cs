/*
 * Opens the view model's main popup for the row selected when the players grid is double-clicked,
 * and does nothing if no row is selected.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Database;
using ZenreVex.DataModel;

namespace ZenreVex.Database
{
  /// <summary>
  /// Interaction logic for PlayersListView.xaml
  /// </summary>
  public partial class PlayersListView : UserControl
  {
    private void MouseDoubleClickHandler(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      var item = (sender as DataGrid).SelectedItem;
      if (item != null)
      {
        // The selected row object itself is passed as the command parameter.
        this.DataContext.Cast<PlayersListViewModel>().OpenMainPopupCommand.Execute(item);
      }
    }
  }
}
