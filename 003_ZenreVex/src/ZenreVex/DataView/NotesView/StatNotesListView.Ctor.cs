using System.Linq;

namespace ZenreVex.DataView
{
    public partial class StatNotesListView
    {
        /// <summary>
        /// The player's notes on a stat (its filter id, "who"), each a NoteManualView, added once loaded and saved
        /// when the window closes if edited.
        /// </summary>
        public StatNotesListView(StatisticsViewData data, StatisticsViewContext context, int who, double noteClassColWidth, double rangeOrPcntBoxesWidth)
        {
            _data = data;
            _context = context;
            _who = who;
            _noteClassColWidth = noteClassColWidth;
            _rangeOrPcntBoxesWidth = rangeOrPcntBoxesWidth;
            _nickname = data.Player;
            _notes = data.PlayerNotes.Notes.Where(x => x.FilterId == who).ToList();
            InitializeComponent();
            Loaded += OnLoaded;
        }
    }
}
