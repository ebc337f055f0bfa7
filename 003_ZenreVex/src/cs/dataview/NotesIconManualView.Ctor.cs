using System.Windows.Input;

namespace ZenreVex.DataView
{
    public partial class NotesIconManualView
    {
        public NotesIconManualView()
        {
            InitializeComponent();
        }

        // a left click opens the player's notes, a right click the colour marker and last hands dialog
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CreatePlayerNotesWindow().Show();
        }

        private void OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            CreateDialogWindow().Show();
        }
    }
}
