/*
 * A lazily filled collection of hand views keyed by hand ids. The base class gets the id entries
 * and optional initial values, and LoadItem turns an id entry into view data by fetching its hand
 * from the database. The constructor makes this collection the replayer list provider for every id
 * entry. The replayer then receives the full id list together with the items loaded so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.Controls.ViewModels;
using ZenreVex.DataView.Controls;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView.HandList
{
    public class HandViewsLazyCollection : ScrollableLazyObservableCollection<HandIdViewProps, HandViewProps>, IReplayerHandListProvider
    {
        private readonly List<HandIdViewProps> _handIds;

        public HandViewsLazyCollection(List<HandIdViewProps> handIds, List<HandViewProps> initialValues = null, SessionAdvanced log = null) : base(handIds, initialValues, log)
        {
            _handIds = handIds;
            foreach (HandIdViewProps eventArgse in handIds)
            {
                eventArgse.Context.ReplayerHandListProvider = this;
            }
        }

        public override HandViewProps LoadItem(HandIdViewProps handIdViewProps)
        {
            // A null entry throws, while a hand missing from the database yields null instead of
            // an item.
            if (handIdViewProps == null)
                throw new ArgumentNullException(nameof(handIdViewProps));

            var hand = HandsFromDatabaseProvider.GetHand(handIdViewProps.HandId);
            if (hand == null)
                return null;

            return handIdViewProps.ToHandViewInfo(hand);
        }

        #region IReplayerHandListProvider
        public List<HandIdViewProps> GetReplayerHandList(Hand hand)
        {
            // Returns the same list the constructor received, not a copy.
            return _handIds;
        }

        public List<HandViewProps> GetReplayerInitialHands(Hand hand)
        {
            // A snapshot of the items loaded so far, not of every id.
            return this.ToList();
        }
        #endregion
    }
}
