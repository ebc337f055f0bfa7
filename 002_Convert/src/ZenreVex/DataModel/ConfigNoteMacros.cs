/*
 * A serializable container holding a list of note macros and a list of macro groups.
 */
using System.Collections.Generic;
using CalsaLia.Statistics.UserOptions.Entities.Macros;

namespace CalsaLia.Statistics.UserOptions
{
    [System.Serializable]
    public class ConfigNoteMacros
    {
        public List<NoteMacro> Macros;
        public List<NoteMacroGroup> MacroGroups;
    }
}
