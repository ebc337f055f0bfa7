using System;

namespace ZenreVex.DataModel
{
    public partial class Note
    {
        /// <summary>
        /// A note is known by its Id when a window saves its notes (SaveNotesInWindowHelper replaces and removes the
        /// player's notes by it), so each new note gets its own; a stored note's Id replaces it when it is read.
        /// </summary>
        public Note()
        {
            Id = Guid.NewGuid();
        }
    }
}
