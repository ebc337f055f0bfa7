using ZenreVex.Poker;

namespace ZenreVex.Model
{
    public partial class PreflopRangeGroup
    {
        /// <param name="name">shown name of the group</param>
        /// <param name="range">hands of the group, e.g. "AA,AKs,AKo"</param>
        public PreflopRangeGroup(string name, string range)
        {
            Name = name;
            PreflopRange = PreflopRangeHelper.ParsePreflopRange(range);
        }
    }
}
