using Common;

namespace ZenreVex.Database
{
    public partial class QuickNotesService
    {
        /// <summary>
        /// Adds quick notes to the players' notes kept by the program's notes provider.
        /// </summary>
        public QuickNotesService()
        {
            _notesProvider = Workflow.Get<PlayerNotesProvider>();
        }
    }
}
