/*
 * A virtualizing panel that adds its hand views itself instead of through binding. On its first
 * load it queues each supplied hand on the dispatcher at background priority. Each insertion may
 * pick a focused player through the hand's filter, and it makes this panel the hand's replayer
 * list provider. It then inserts a hidden view that fades in once loaded, and records the hand's
 * database id at the same index in ShownHandsIds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.DataView.Controls;
using ZenreVex.Model;

namespace ZenreVex.DataView.HandList
{
    public partial class HandListViewManual : VirtualizingStackPanel, IReplayerHandListProvider
    {
        private readonly IEnumerable<HandViewProps> _handViewDatas;
        /// <summary>
        /// Kept in step with Children: when hands are added through InsertHand, entry i holds the
        /// database id of the view at child i.
        /// </summary>
        public List<int> ShownHandsIds;
        public const int OpacityAnimationDurationMs = 150;

        public HandListViewManual(IEnumerable<HandViewProps> handViewDatas)
        {
            ShownHandsIds = new List<int>();
            _handViewDatas = handViewDatas;
            Loaded += HandListView_Loaded;
        }

        private void HandListView_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooks itself, so the hands are queued only on the first load and not again if the
            // panel loads later.
            Loaded -= HandListView_Loaded;

            _handViewDatas.ForEach(a => AddHandInvoke(a));
        }

        public DispatcherOperation AddHandInvoke(HandViewProps hand)
        {
            return DispatcherHelper.Invoke(() => AddHand(hand), DispatcherPriority.Background);
        }

        public DispatcherOperation InsertHandInvoke(int index, HandViewProps hand)
        {
            return DispatcherHelper.Invoke(() => InsertHand(index, hand), DispatcherPriority.Background);
        }

        public HandView AddHand(HandViewProps hand)
        {
            return InsertHand(Children.Count, hand);
        }

        public HandView InsertHand(int index, HandViewProps hand)
        {
            // Looks for a player only when none is set and the context names a non-zero filter.
            // The first player matched by the filter's cases becomes the focus, or null if nothing
            // matches.
            if (hand.PlayerInFocus == null && hand.Context.FilterId != 0)
            {
                FilterCheckProxy filterProxy = Workflow.Get<FilterCheckProxyProvider>().GetProxy(hand.Context.FilterId);
                if (filterProxy != null)
                {
                    HandAnalyzer analyzer = new HandAnalyzer(hand.Hand, null);
                    var foundPlayers = analyzer.CheckCases(filterProxy);
                    hand.PlayerInFocus = foundPlayers?.FirstOrDefault();
                }
            }

            hand.Context.ReplayerHandListProvider = this;

            HandView handView = new HandView(hand)
            {
                Opacity = 0
            };
            Children.Insert(index, handView);

            // Every view gets a separator except when it is the only child, so the very first hand
            // shows none.
            if (Children.Count > 1)
                handView.ShowSeparator();
            // The view starts at opacity 0 and fades to 1 over 150 ms once it is in the visual
            // tree.
            handView.Loaded += (s, e) => handView.AnimateOpacity(1, OpacityAnimationDurationMs);

            ShownHandsIds.Insert(index, hand.Hand.IdInDatabase);
            return handView;
        }

        #region IReplayerHandListProvider
        /// <summary>
        /// Returns a new empty id list whatever hand is passed.
        /// </summary>
        public List<HandIdViewProps> GetReplayerHandList(ZenreVex.ParseAndProcess.Hand hand)
        {
            return new List<HandIdViewProps>();
        }

        public List<HandViewProps> GetReplayerInitialHands(ZenreVex.ParseAndProcess.Hand hand)
        {
            // Gives the hands passed to the constructor, not the ones inserted later through
            // AddHand or InsertHand.
            return _handViewDatas.ToList();
        }
        #endregion
    }
}
