using System.Collections.Generic;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    public partial class ConfigBetSizing
    {
        /// <summary>No bet sizing yet; protobuf fills what was saved, so a list saved empty loads empty, not null.</summary>
        public ConfigBetSizing()
        {
            BetSizingOptions = new List<BetSizingOption>();
        }
    }
}
