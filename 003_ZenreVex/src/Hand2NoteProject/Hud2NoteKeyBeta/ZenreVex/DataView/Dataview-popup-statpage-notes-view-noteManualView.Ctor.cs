using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class NoteManualView
    {
        /// <summary>
        /// A note to read and edit: its text with the noted hands, the date it was written and a separator below
        /// (shown when another note follows). The parts are built here, as the generated page would.
        /// </summary>
        public NoteManualView(Note note, NicknameRoom player, double columnWidth, double newLineHandMinWidth)
        {
            _note = note;
            _nicknameRoom = player;

            NoteBox = new NoteBox { Heroname = player.Nickname };
            if (columnWidth > 0 && !double.IsInfinity(columnWidth) && !double.IsNaN(columnWidth))
                NoteBox.Width = columnWidth;
            NoteBox.SetDocument(new NoteDocumentConverter(player.Nickname).Convert(note.NoteBoxData));

            TextBlockDate = new TextBlock
            {
                Text = note.NoteBoxData == null ? null : note.DateWritten.GetDaysString(),
                FontSize = 10,
                Opacity = 0.6,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            Separator = new Separator { Visibility = Visibility.Collapsed };

            Border = new Border
            {
                Child = new StackPanel { Children = { NoteBox, TextBlockDate, Separator } }
            };
            Content = Border;
            _contentLoaded = true;
        }
    }
}
