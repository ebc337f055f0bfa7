/*
 * Keeps hand ids grouped by cell number in two separate maps, one for raise and one for call, with
 * methods to add and fetch them per cell and to count each map's hands. Both maps are public
 * fields, so other code can change them directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Model;

namespace ZenreVex.DataModel
{
    public class PreflopDiagramDataProxy
    {
        public Dictionary<byte, List<int>> RaiseHands = new Dictionary<byte, List<int>>();
        public Dictionary<byte, List<int>> CallHands = new Dictionary<byte, List<int>>();
        public Dictionary<PreflopRangeGroup, double> ActionProfitGroupsData;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<int> GetHands(bool raise, int cellNmb)
        {
            Dictionary<byte, List<int>> hands = raise ? RaiseHands : CallHands;
            
            List<int> resultList = null;
            // The cell number is narrowed to byte here and in AddHand, so in the default unchecked
            // context 256 maps to cell 0.
            hands.TryGetValue((byte) cellNmb, out resultList);
            // A missing cell gets a new empty list that is not stored, so adding to it leaves the
            // map unchanged.
            return resultList ?? new List<int>();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddHand(bool raise, int cellNmb, int handId)
        {
            Dictionary<byte, List<int>> hands = raise ? RaiseHands : CallHands;
            hands.AddOrAddToList((byte) cellNmb, handId);
        }
        
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCallTotalHands()
        {
            // Sums list sizes across all cells, so an empty map gives 0.
            return CallHands.Sum(x => x.Value.Count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetRaiseTotalHands()
        {
            return RaiseHands.Sum(x => x.Value.Count);
        }
    }
}
