using System;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class CustomNoteWindow
    {
        /// <summary>
        /// A note written by hand into the note group on the player (with the hand it was written from);
        /// onSaveCallback runs after it is saved.
        /// </summary>
        public CustomNoteWindow(NicknameRoom nicknameRoom, Model.NoteGroup noteGroup, ParseAndProcess.Hand hand, Action onSaveCallback)
        {
            this.nicknameRoom = nicknameRoom;
            this.noteGroup = noteGroup;
            this.handStatic = hand;
            this.onSaveCallback = onSaveCallback;
            InitializeComponent();
        }
    }
}
