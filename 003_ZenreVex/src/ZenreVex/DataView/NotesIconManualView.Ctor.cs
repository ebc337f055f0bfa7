using System.Windows.Input;

namespace ZenreVex.DataView
{
    public partial class NotesIconManualView
    {
        public NotesIconManualView()
        {
            InitializeComponent();
        }

        // a left click opens the player's notes (handled, so the stat page item under it doesn't open the main popup),
        // a right click the colour marker and last hands dialog
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CreatePlayerNotesWindow().Show();
            e.Handled = true;
        }

        private void OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            CreateDialogWindow().Show();
            e.Handled = true;
        }
    }
}
