using System.Collections.Generic;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    public partial class ConfigPreflopDiagram
    {
        /// <summary>No colour ranges and no action profit ranges yet: Default() or the file fills them (a list saved empty is written as nothing and reads back as this).</summary>
        public ConfigPreflopDiagram()
        {
            RaiseColorRanges = new List<ColorRange>();
            CallColorRanges = new List<ColorRange>();
            ActionProfitRanges = new List<PreflopRangeGroup>();
        }
    }
}
