/*
 * Opens or closes the add-filter popup when the add button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    public partial class ReportFilterDialogAddButtonView : UserControl
    {
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // Flipping IsOpen means a second click closes the popup it opened.
            this.AddFilterPopup.IsOpen = !this.AddFilterPopup.IsOpen;
        }
    }
}
