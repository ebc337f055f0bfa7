using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class NotesContainerManualView
    {
        /// <summary>
        /// The notes of a note group on the player, with an empty note on top to write a new one; the window's
        /// SaveNotesInWindowHelper saves them when it closes; a quick note added to the player goes on top. The parts are built here, as the generated page would.
        /// </summary>
        public NotesContainerManualView(string noteGroupTitle, Guid noteGroupId, List<Note> notes, NicknameRoom player, double columnWidth, double newLineHandMinWidth)
        {
            _noteGroupTitle = noteGroupTitle;
            _noteGroupId = noteGroupId;
            _nicknameRoom = player;
            _columnWidth = columnWidth;
            _newLineHandMinWidth = newLineHandMinWidth;
            InitialNotes = notes ?? new List<Note>();

            tbNoteGroup = new TextBlock { Text = noteGroupTitle, FontWeight = FontWeights.SemiBold };
            QuickNotesContentControl = new ContentControl();
            NotesItemsControl = new ItemsControl();
            NotesBorder = new Border { Child = NotesItemsControl };
            Content = new StackPanel { Children = { tbNoteGroup, QuickNotesContentControl, NotesBorder } };
            _contentLoaded = true;

            Loaded += NotesContainerManualView_OnLoaded;

            // a quick note added to the player is shown on top of its note group
            global::Common.Workflow.EventAggregator.GetEvent<QuickNoteAdded>()
                .Subscribe(AddNewQuickNote, Microsoft.Practices.Prism.Events.ThreadOption.PublisherThread, false, x => x.Player.Equals(_nicknameRoom));
        }
    }
}
