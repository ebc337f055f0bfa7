/*
 * Builds content for note display: CreateNoteBoxData wraps optional text and an optional hand view
 * in a single-paragraph FlowDocument and hands it to NoteDocumentConverter. GetNotesToShow lazily
 * picks the notes to show for a note group, matching them by group id or, outside editor preview,
 * by group name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    public class NotesHelper
    {
        public static NoteBoxData CreateNoteBoxData(string text, Hand hand, string heroname)
        {
            FlowDocument doc = new FlowDocument();

            Paragraph paragraph = new Paragraph();
            doc.Blocks.Add(paragraph);

            if (text != null)
            {
                paragraph.Inlines.Add(new System.Windows.Documents.Run(text));
            }

            if (hand != null)
            {
                // The line break only separates text from the hand, so a hand with no text starts
                // the paragraph.
                if (text != null)
                {
                    paragraph.Inlines.Add(new LineBreak());
                }

                paragraph.Inlines.Add(new InlineUIContainer(new HandView(hand, heroname)));
            }

            return new NoteDocumentConverter(heroname).Convert(doc);
        }

        public static IEnumerable<Note> GetNotesToShow(string noteGroupName, Guid noteGroupId, List<Note> notes, StatisticsViewContext context)
        {
            List<NotesContainer> containers = null;

            // Only notes with FilterId zero are considered.
            foreach (var note in notes.Where(x => x.FilterId == 0))
            {
                if (note.NoteGroupId == noteGroupId)
                {
                    yield return note;
                }
                else if (note.NoteGroupName == noteGroupName && !context.IsEditorsPreview)
                {
                    // Containers are gathered once, on the first name-matched note, and reused for
                    // later notes.
                    if (containers == null)
                    {
                        // With no HUD profile, only the popup profile's containers are used.
                        containers = context.PopupProfile.Popup.GetAllNotesContainers()
                            .Union(context.HudProfile?.Popup.GetAllNotesContainers() ?? new List<NotesContainer>())
                            .ToList();
                    }

                    // A name-matched note from another group is shown only when no gathered
                    // container has its group id.
                    if (containers.All(x => x.Id != note.NoteGroupId))
                    {
                        yield return note;
                    }
                }
            }
        }
    }
}
