/*
 * A lazy collection for hands shown in tabs. Report rows carry hand ids, and LoadItem fetches each
 * hand from the database. It wraps the hand with the focused player's nickname and this
 * collection; a hand missing from the database yields null. For the replayer it builds fresh id
 * entries that carry the same focus provider and this collection as list provider. It also hands
 * over the view data of the items loaded so far.
 */
using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.Controls.ViewModels;
using ZenreVex.DataModel;
using ZenreVex.DataView.Controls;
using ZenreVex.DataView.HandList;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView.HandsTabs
{
    public partial class HandsInTabLazyCollection : ScrollableLazyObservableCollection<ReportHandData, HandInTabsData>, IReplayerHandListProvider
    {
        private readonly List<ReportHandData> _handsIds;
        public IFocusedPlayerProvider _iFocusedPlayerProvider { get; }

        public override HandInTabsData LoadItem(ReportHandData reportHandData)
        {
            Hand hand = HandsFromDatabaseProvider.GetHand(reportHandData.HandId);
            if (hand == null)
                return null;

            return new HandInTabsData(hand, _iFocusedPlayerProvider.GetFocusedPlayer(hand).Nickname, this);
        }

        public List<HandIdViewProps> GetReplayerHandList(Hand hand)
        {
            // Each call builds new HandIdViewProps objects, one per report row and in the same
            // order.
            return _handsIds.ToList(ConvertToHandIdViewProps);
        }

        protected HandIdViewProps ConvertToHandIdViewProps(ReportHandData data)
        {
            return new HandIdViewProps {HandId = data.HandId, Context = {IFocusedPlayerProvider = _iFocusedPlayerProvider, ReplayerHandListProvider = this} };
        }

        public List<HandViewProps> GetReplayerInitialHands(Hand hand)
        {
            return this.ToList(x => x.HandViewProps);
        }
    }
}
