using System.Collections.Generic;

namespace ZenreVex
{
    public partial class FilterCheckProxy
    {
        /// <summary>
        /// A filter of no actions (hand options or hand strength only) has no streets to check: the converter sets
        /// StreetActions only for a filter with actions, and the hand analyzer walks them.
        /// </summary>
        public FilterCheckProxy()
        {
            StreetActions = new List<StreetInFilter>();
        }
    }
}
