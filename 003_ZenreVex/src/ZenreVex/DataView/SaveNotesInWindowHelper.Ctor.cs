using System.Collections.Generic;
using System.Windows;

namespace ZenreVex.DataView
{
    public partial class SaveNotesInWindowHelper
    {
        /// <summary>
        /// Saves the notes edited in the window's notes containers when the window closes.
        /// </summary>
        public SaveNotesInWindowHelper(Window wnd)
        {
            this.wnd = wnd;
            notesContainers = new List<NotesContainerManualView>();
            wnd.Closing += OnWindowClosing;
        }
    }
}
