using System.Collections.Generic;

namespace ZenreVex.Common
{
    public partial class StatsPagePanel
    {
        public StatsPagePanel()
        {
            Slots = new List<ElementSlot>();
        }
    }
}
