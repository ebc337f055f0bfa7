/*
 * Adds a note at the front of a player's notes. The text and, when a hand is given, an embedded
 * hand view focused on that player are placed in one WPF flow document paragraph.
 * NoteDocumentConverter turns that document into note box data. The new note is inserted at index
 * 0 of the notes fetched from the provider, saved back through the provider, and then announced
 * with a QuickNoteAdded event.
 */
using static Common.Workflow;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public partial class QuickNotesService
    {
        /// <summary>
        /// AddQuickNote dereferences this provider without a null check, so it has to be set before
        /// that method is called.
        /// </summary>
        private PlayerNotesProvider _notesProvider;

        public void AddQuickNote(NicknameRoom player, NoteGroup noteGroup, string text, Hand hand)
        {
            var doc = new System.Windows.Documents.FlowDocument();
            var paragraph = new System.Windows.Documents.Paragraph();

            doc.Blocks.Add(paragraph);
            if (!string.IsNullOrWhiteSpace(text)) paragraph.Inlines.Add(new System.Windows.Documents.Run(text));
            if (hand != null)
            {
                // The line break is added only when both text and a hand are present, so a note
                // holding only a hand starts directly with the hand view.
                if (!string.IsNullOrWhiteSpace(text)) paragraph.Inlines.Add(new System.Windows.Documents.LineBreak());
                paragraph.Inlines.Add(new System.Windows.Documents.InlineUIContainer(new HandView(new HandViewProps
                    {
                        Hand = hand,
                        PlayerInFocus = player.Nickname
                    })));
            }

            var note = new Note
                {
                    DateWritten = System.DateTime.Now,
                    NoteGroupId = noteGroup.Id, 
                    NoteGroupName = noteGroup.Title,
                    NoteBoxData = new NoteDocumentConverter(player.Nickname).Convert(doc)
                };
            var notes = _notesProvider.GetNotes(player);
            notes.Notes.Insert(0, note);
            _notesProvider.SaveNotes(notes);
            // The event is published only after SaveNotes returns, so subscribers receive a note
            // that has already been handed to the provider for saving.
            EventAggregator.GetEvent<QuickNoteAdded>().Publish(new QuickNoteAddedEventArgs
                {
                    NoteGroupId = noteGroup.Id,
                    Player = player,
                    Note = note
                });
        }
    }
}
