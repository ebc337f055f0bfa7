using System.Linq;
using Common;
using ZenreVex.Database;

namespace ZenreVex.DataView
{
    public partial class StatNotesListView
    {
        /// <summary>
        /// The notes the player has on the stat whose filter is who, each in a note view as wide as the player's notes;
        /// they are shown once the list is loaded and saved when its window closes.
        /// </summary>
        public StatNotesListView(int who, StatisticsViewData data, StatisticsViewContext context)
        {
            _who = who;
            _data = data;
            _context = context;
            _nickname = data.Player;
            _noteClassColWidth = PlayerNotesView.MinNoteWidth;
            _rangeOrPcntBoxesWidth = double.PositiveInfinity;
            _notes = Workflow.Get<PlayerNotesProvider>().GetNotes(_nickname).Notes.Where(x => x.FilterId == who).ToList();

            InitializeComponent();
            Loaded += OnLoaded;
        }
    }
}
