using Microsoft.Practices.Prism.Events;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>A note group's quick notes were saved (the quick notes settings window); the quick note menus rebuild.</summary>
    public class QuickNotesChanged : CompositePresentationEvent<NoteGroupQuickNotes>
    {
    }
}
