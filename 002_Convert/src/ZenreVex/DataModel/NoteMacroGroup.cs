/*
 * A serializable note macro group with a Guid Id and a display name.
 */
using System;

namespace CalsaLia.Statistics.UserOptions.Entities.Macros
{
    [Serializable]
    public class NoteMacroGroup
    {
        public Guid Id;
        public string Name;
    }
}
