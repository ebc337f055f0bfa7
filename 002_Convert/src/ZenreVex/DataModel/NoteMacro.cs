/*
 * A serializable note macro holding its text, a default note group name and an integer group id.
 */
using System;

namespace CalsaLia.Statistics.UserOptions
{
    [Serializable]
    public class NoteMacro
    {
        public string Text;
        public string DefaultNoteGroup;
        public int MacroGroupId;

        public NoteMacro()
        {
        }
    }
}
