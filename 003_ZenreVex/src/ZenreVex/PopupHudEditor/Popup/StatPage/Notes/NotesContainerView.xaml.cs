/*
 * On load, focuses the group-name box and, when it already has text, selects all of it so typing
 * replaces the whole name.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
    public partial class NotesContainerView : UserControl
    {
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            tbGroupName.Focus();

            if(string.IsNullOrEmpty(tbGroupName.Text))
                return;

            tbGroupName.CaretIndex = tbGroupName.Text.Length - 1;
            tbGroupName.Select(0, tbGroupName.Text.Length);
        }
    }
}
