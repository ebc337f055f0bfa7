namespace ZenreVex.DataView
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using global::Common;
    using ZenreVex.Database;
    using ZenreVex.DataModel;
    using ZenreVex.Model;
    using ZenreVex.Poker;

    public partial class PlayerNotesView
    {
        /// <summary>
        /// The player's notes, a container per note group (each with an empty note on top to write a new one).
        /// </summary>
        public PlayerNotesView(NicknameRoom player, GameTypeOption gameType, IEnumerable<NoteGroup> noteGroups, StatisticsViewContext context)
        {
            MinWidth = MinNoteWidth;
            MaxWidth = MaxNoteWidth;

            List<Note> notes = Workflow.Get<PlayerNotesProvider>().GetNotes(player)?.Notes ?? new List<Note>();
            foreach (var noteGroup in (noteGroups ?? Enumerable.Empty<NoteGroup>()).Where(x => x != null))
            {
                var container = new NotesContainerManualView(noteGroup.Title, noteGroup.Id,
                    NotesHelper.GetNotesToShow(noteGroup.Title, noteGroup.Id, notes, context).ToList(), player, MinNoteWidth, double.PositiveInfinity);
                container.Margin = new Thickness(0, Children.Count == 0 ? 0 : 8, 0, 0);
                Children.Add(container);
            }
        }
    }
}
