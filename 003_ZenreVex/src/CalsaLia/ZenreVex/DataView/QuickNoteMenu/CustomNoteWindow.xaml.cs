/*
 * Lets the user type a quick note and stores it through QuickNotesService against the window's
 * nickname-room, note group and hand. Enter and the Save button both store the note and close the
 * window, while Escape closes it without storing.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataView.HandList;
using ZenreVex.Poker;
using ObteTia;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Логика взаимодействия для CustomNoteWindow.xaml
    /// </summary>
    public partial class CustomNoteWindow : MaterialWindow
    {
        private readonly NicknameRoom nicknameRoom;
        private readonly Model.NoteGroup noteGroup;
        private readonly ParseAndProcess.Hand handStatic;
        /// <summary>
        /// Invoked only from the Save button, after the window has closed, and skipped when null.
        /// </summary>
        private readonly Action onSaveCallback;

        private void note_TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Enter saves and closes but does not invoke onSaveCallback.
                case Key.Return:
                    SaveNote();
                    Close();
                    break;
                case Key.Escape:
                    Close();
                    break;
            }
        }

        private void save_Click(object sender, RoutedEventArgs e)
        {
            SaveNote();
            Close();
            this.onSaveCallback?.Invoke();
        }

        public void SaveNote()
        {
            // Passes the current text as it is, so an empty box is sent as an empty string.
            Workflow.Get<QuickNotesService>().AddQuickNote(this.nicknameRoom, this.noteGroup, this.tbNote.Text, this.handStatic);
        }
        
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusing on load lets typing and the Enter and Escape keys work without a click
            // first.
            tbNote.Focus();
        }
    }
}
