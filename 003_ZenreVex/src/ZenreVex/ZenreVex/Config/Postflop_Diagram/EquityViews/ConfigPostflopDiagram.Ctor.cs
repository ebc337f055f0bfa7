using System.Collections.Generic;

namespace ZenreVex.Config
{
    public partial class ConfigPostflopDiagram
    {
        /// <summary>No groups on any street yet: Default() or the file fills them (a list saved empty is written as nothing and reads back as this).</summary>
        public ConfigPostflopDiagram()
        {
            FlopGroups = new List<int>();
            TurnGroups = new List<int>();
            RiverGroups = new List<int>();
        }
    }
}
