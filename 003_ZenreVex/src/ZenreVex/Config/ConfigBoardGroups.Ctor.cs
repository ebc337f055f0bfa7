using System.Collections.Generic;

namespace ZenreVex.Config
{
    public partial class ConfigBoardGroups
    {
        /// <summary>No board group chosen for any street yet; protobuf fills what was saved.</summary>
        public ConfigBoardGroups()
        {
            FlopGroups = new List<int>();
            TurnGroups = new List<int>();
            RiverGroups = new List<int>();
        }
    }
}
