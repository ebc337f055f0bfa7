using System.Collections.Generic;

namespace ZenreVex.Model
{
    public partial class ConfigGameTypes
    {
        /// <summary>No game types yet: Default() or the file fills them (a list saved empty is written as nothing and reads back as this).</summary>
        public ConfigGameTypes()
        {
            GameTypes = new List<GameTypeOption>();
        }
    }
}
