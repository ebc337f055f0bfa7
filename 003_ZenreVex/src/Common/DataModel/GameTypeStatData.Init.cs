using System.Collections.Generic;

namespace ZenreVex.DataModel
{
    public partial class GameTypeStatData
    {
        public GameTypeStatData()
        {
            FiltersData = new Dictionary<ushort, StatData>();
        }
    }
}
