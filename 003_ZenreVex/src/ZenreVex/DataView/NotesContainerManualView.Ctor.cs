using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class NotesContainerManualView
    {
        /// <summary>
        /// The notes of a note group on the player, with an empty note on top to write a new one and the note group's
        /// quick notes menu; the window's SaveNotesInWindowHelper saves them when it closes; a quick note added to the
        /// player goes on top. The page (NotesContainerManualView.xaml beside it) has no x:Class,
        /// as NotesContainerManualView.cs loads it by its path, so its parts are found by name.
        /// </summary>
        public NotesContainerManualView(string noteGroupTitle, Guid noteGroupId, List<Note> notes, NicknameRoom player, double columnWidth, double newLineHandMinWidth)
        {
            _noteGroupTitle = noteGroupTitle;
            _noteGroupId = noteGroupId;
            _nicknameRoom = player;
            _columnWidth = columnWidth;
            _newLineHandMinWidth = newLineHandMinWidth;
            InitialNotes = notes ?? new List<Note>();

            InitializeComponent();
            tbNoteGroup = (TextBlock)FindName(nameof(tbNoteGroup));
            QuickNotesContentControl = (ContentControl)FindName(nameof(QuickNotesContentControl));
            NotesBorder = (Border)FindName(nameof(NotesBorder));
            NotesItemsControl = (ItemsControl)FindName(nameof(NotesItemsControl));

            tbNoteGroup.Text = noteGroupTitle;
            QuickNotesContentControl.Content = new QuickNoteMenu
            {
                NoteGroup = new NoteGroup { Title = noteGroupTitle, Id = noteGroupId },
                Player = player,
                RootHeader = "Quick note",
                Style = (Style)Application.Current.FindResource("QuickNoteMenuStyle")
            };

            Loaded += NotesContainerManualView_OnLoaded;

            // a quick note added to the player is shown on top of its note group
            global::Common.Workflow.EventAggregator.GetEvent<QuickNoteAdded>()
                .Subscribe(AddNewQuickNote, Microsoft.Practices.Prism.Events.ThreadOption.PublisherThread, false, x => x.Player.Equals(_nicknameRoom));
        }
    }
}
