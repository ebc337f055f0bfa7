/*
 * A scrollable observable collection of ready hand view data that also serves as the replayer's
 * hand list. The constructor points each initial item's context back at this collection. The
 * replayer gets an empty id list and a snapshot of the current items.
 */
using System.Collections.Generic;
using Common;
using ZenreVex.Common.Controls.ViewModels;
using ZenreVex.DataView.Controls;
using ZenreVex.ParseAndProcess;
using System.Linq;

namespace ZenreVex.DataView.HandList
{
    public class HandViewCollection : ScrollableObservableCollection<HandViewProps>, IReplayerHandListProvider
    {
        public HandViewCollection(List<HandViewProps> values, SessionAdvanced log = null) : base(values, log)
        {
            foreach (HandViewProps eventArgse in values)
            {
                eventArgse.Context.ReplayerHandListProvider = this;
            }
        }

        public List<HandIdViewProps> GetReplayerHandList(Hand hand)
        {
            return new List<HandIdViewProps>();
        }

        public List<HandViewProps> GetReplayerInitialHands(Hand hand)
        {
            return this.ToList();
        }
    }
}
