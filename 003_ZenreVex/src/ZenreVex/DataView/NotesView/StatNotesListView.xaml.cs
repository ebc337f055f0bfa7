/*
 * Shows the stored notes for one filter id (_who) of a player as a list of editable note views,
 * adding them after the control loads and keeping an empty box at the top whenever every box holds
 * text. Text edits and mouse enter/leave on the notes border set RequiresSave. When the parent
 * window closes with that flag set, SaveNotes replaces the player's notes for this filter id with
 * the non-empty ones and publishes NotesOnStatSaved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class StatNotesListView
    {
        /// <summary>
        /// Filter id given to every note from CreateEmptyNote, and the only notes SaveNotes removes
        /// and rewrites.
        /// </summary>
        private readonly int _who;
        private readonly StatisticsViewData _data;
        private readonly StatisticsViewContext _context;
        private readonly double _noteClassColWidth;
        private readonly double _rangeOrPcntBoxesWidth;
        private List<Note> _notes;
        private NicknameRoom _nickname;

        public IEnumerable<NoteManualView> NoteViews => NotesItemsControl.Items.OfType<NoteManualView>();
        
       
        /// <summary>
        /// Nothing shown here resets this flag, so once it is set, closing the window saves.
        /// </summary>
        public bool RequiresSave;
        public NoteManualView LastFocusedNoteView;

        private void OnLoaded(object a, RoutedEventArgs b)
        {

            // Detaching first makes the note list and window hook get built only once, even if the
            // control loads again.
            Loaded -= OnLoaded;

            _notes.ForEach(note =>
            {
                // Each note goes through DispatcherHelper at Background priority, and AddNote
                // reads the current count when it runs, so notes keep their list order.
                DispatcherHelper.Invoke(() => AddNote(note), DispatcherPriority.Background);
            });

            var window = this.FindParentWindow();

            window.Closing += OnWindowClosingClosing;
        }


        public NoteManualView AddNote(Note note)
        {
            return InsertNote(note, NoteViews.Count());
        }


        public NoteManualView InsertNote(Note note, int index)
        {
            var noteView = new NoteManualView(note, _nickname, _noteClassColWidth, _rangeOrPcntBoxesWidth).AlignLeftTop();

            // When a box's emptiness changes, FreezerOnIsFrozenChanged adds a new empty note at
            // index 0 if no empty box remains.
            noteView.NoteBox.IsEmptyChanged += FreezerOnIsFrozenChanged;

            NotesItemsControl.Items.Insert(index, noteView);

            noteView.NoteBox.TextChanged += NoteBox_TextChanged;
            noteView.NoteBox.GotFocus += (s, e) => { LastFocusedNoteView = noteView; };

            //adjust separator visibility
            var prevItem = NoteViews.ElementAtOrDefault(index - 1);

            if (prevItem != null)
                prevItem.ShowSeparator = true;
            else if(NoteViews.ElementAtOrDefault(index + 1) != null)
                noteView.ShowSeparator = true;



            // The width adjustment waits for Loaded and then unhooks itself, so it runs once per
            // view.
            noteView.Loaded += NoteViewOnLoaded;

            noteView.NoteBox.HorizontalAlignment = HorizontalAlignment.Left;


            return noteView;
        }

        private void NoteViewOnLoaded(object a, RoutedEventArgs b)
        {
            var view = ((NoteManualView)a);
            view.NoteBox.AdjustMinWidthToHandViews();
            view.Loaded -= NoteViewOnLoaded;
        }

        private void FreezerOnIsFrozenChanged(NoteBox box)
        {
            // All returns true for an empty list too, so with no views an empty note is still
            // inserted.
            var textbox = NoteViews.All(v=>!v.NoteBox.IsEmpty);

            if (textbox)
                InsertNote(CreateEmptyNote(), 0);
        }

        public Note CreateEmptyNote()
        {
            return new Note
            {
                FilterId = _who
            };
        }

        public bool HasEmptyNoteBox()
        {
            return NoteViews.Any(x=>x.NoteBox.IsEmpty);
        }

        public void SaveNotes()
        {
            PlayerNotes playerNotes;

            playerNotes = Workflow.Get<PlayerNotesProvider>().GetNotes(_nickname);
            // Notes with other filter ids for the same nickname are kept. Only this filter's notes
            // are swapped for the current boxes.
            playerNotes.Notes.RemoveAll(x => x.FilterId == _who);

            playerNotes.Notes.AddRange(GetNotes());

            Workflow.Get<PlayerNotesProvider>().SaveNotes(playerNotes);
            Workflow.EventAggregator.GetEvent<NotesOnStatSaved>().Publish(new NotesSavedEventArgs { Player = _nickname, PlayerNotes = playerNotes, FilterId = _who});
        }

        public IEnumerable<Note> GetNotes()
        {
            // Lazy query: it reads the views each time it is enumerated, and it skips empty boxes.
            return NoteViews.Where(x => !x.NoteBox.IsEmpty).Select(x => x.GetNote());
        }

        public NoteManualView GetNoteViewWithCaret()
        {
            return NoteViews.FirstOrDefault(x => x.NoteBox.IsFocused);
        }

        private void NotesBorderMouseEnter(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            RequiresSave = true;
        }

        private void NotesBorderMouseLeave(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            RequiresSave = true;
        }

        private void OnWindowClosingClosing(object sender, CancelEventArgs e)
        {
            if (RequiresSave)
                SaveNotes();
        }

        private void NoteBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            RequiresSave = true;
        }
    }
}
