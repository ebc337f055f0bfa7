/*
 * Builds the notes view for one note container, passing its title, id, player, fixed width and
 * unbounded height, plus the notes NotesHelper selects for that title, id and context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class NotesContainerViewLogical : FrameworkElementLogical
    {
        private readonly NotesContainer container;
        private readonly StatisticsViewData data;
        private readonly StatisticsViewContext context;
        private readonly double width;


        public override FrameworkElement GetRootView()
        {
            // With no PlayerNotes, an empty list is passed instead of calling the helper.
            return new NotesContainerManualView(container.NoteGroupTitle, container.Id, data.PlayerNotes != null ? NotesHelper.GetNotesToShow(container.NoteGroupTitle, container.Id, data.PlayerNotes.Notes, context).ToList() : new List<DataModel.Note>(), data.Player, width, double.PositiveInfinity);
        }
    }
}
