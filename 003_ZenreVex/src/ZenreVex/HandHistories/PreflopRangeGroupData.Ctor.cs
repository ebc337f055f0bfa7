using ZenreVex.Model;
using ZenreVex.Poker.Entities;

namespace ZenreVex.DataModel
{
    public partial class PreflopRangeGroupData
    {
        /// <summary>The group's data with no hand yet: its range fills with the preflop hands added.</summary>
        public PreflopRangeGroupData(PreflopRangeGroup group)
        {
            Group = group;
            IntersectionRange = new PreflopRangeHoldem(new bool[169]);
        }
    }
}
