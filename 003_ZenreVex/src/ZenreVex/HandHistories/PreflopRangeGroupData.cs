/*
 * Collects, for one preflop range group, the ids of hands that fall into it and marks their
 * preflop hand numbers in IntersectionRange.
 */
using System.Collections.Generic;
using ZenreVex.Model;
using ZenreVex.Poker.Entities;

namespace ZenreVex.DataModel
{
    public partial class PreflopRangeGroupData
    {
        public PreflopRangeGroup Group;
        public PreflopRangeHoldem IntersectionRange;
        private List<int> handIds = new List<int>();
        public List<int> HandIds {
            get => handIds;
            set => handIds = value;
        } 

        public int HandsCount => HandIds.Count;

        /// <summary>
        /// IntersectionRange must be assigned before either overload is called. HandsCount grows by
        /// one here and by the list length in the overload below, duplicates included.
        /// </summary>
        public void AddPreflopHand(int handNumber, int handId)
        {
            IntersectionRange.AddHandNumber(handNumber);
            HandIds.Add(handId);
        }

        public void AddPreflopHand(int preflopHandNumber, List<int> handIds)
        {
            IntersectionRange.AddHandNumber(preflopHandNumber);
            HandIds.AddRange(handIds);
        }
    }
}
