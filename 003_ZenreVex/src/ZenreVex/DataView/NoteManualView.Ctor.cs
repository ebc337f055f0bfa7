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
        /// (shown when another note follows). The page (NoteManualView.xaml beside it) has no x:Class, as
        /// NoteManualView.cs loads it by its path, so its parts are found by name.
        /// </summary>
        public NoteManualView(Note note, NicknameRoom player, double columnWidth, double newLineHandMinWidth)
        {
            _note = note;
            _nicknameRoom = player;
            InitializeComponent();
            Border = (Border)FindName(nameof(Border));
            NoteBox = (NoteBox)FindName(nameof(NoteBox));
            TextBlockDate = (TextBlock)FindName(nameof(TextBlockDate));
            Separator = (Separator)FindName(nameof(Separator));

            NoteBox.Heroname = player.Nickname;
            if (columnWidth > 0 && !double.IsInfinity(columnWidth) && !double.IsNaN(columnWidth))
                NoteBox.Width = columnWidth;
            NoteBox.SetDocument(new NoteDocumentConverter(player.Nickname).Convert(note.NoteBoxData));
            TextBlockDate.Text = note.NoteBoxData == null ? null : note.DateWritten.GetDaysString();
        }
    }
}
