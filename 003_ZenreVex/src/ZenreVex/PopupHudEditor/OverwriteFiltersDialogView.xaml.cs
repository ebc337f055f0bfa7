/*
 * Code-behind for the overwrite dialog view, which the mass clone dialog creates with the
 * overwrite view model as its DataContext; it only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Interaction logic for OverwriteFiltersDialogView.xaml
    /// </summary>
    public partial class OverwriteFiltersDialogView : UserControl
    {
        public OverwriteFiltersDialogView()
        {
            InitializeComponent();
        }

        private void ItemsControl_OnSourceUpdated(object sender, DataTransferEventArgs e)
        {
        }
    }
}
