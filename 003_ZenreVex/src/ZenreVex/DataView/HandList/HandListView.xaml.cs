/*
 * Builds hand list controls with one of two DataContexts, both logged to the main session. One is
 * a lazy collection that loads hands from their ids; the other is a collection of hand view data
 * that is already built. AddHand and RestrictHeight then act on an existing view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using ZenreVex.Common;

namespace ZenreVex.DataView.HandList
{
    public partial class HandListView : UserControl
    {
        public static HandListView Create(List<HandIdViewProps> hands)
        {
            return new HandListView{DataContext = new HandViewsLazyCollection(hands, null, LogSessions.Main)};
        }

        public static HandListView Create(List<HandViewProps> hands)
        {
            return new HandListView{DataContext = new HandViewCollection(hands, LogSessions.Main)};
        }

        /// <summary>
        /// The DataContext is cast to an observable collection of HandViewProps, so this suits
        /// views built with the HandViewProps overload.
        /// </summary>
        public void AddHand(HandViewProps hand)
        {
            ((ObservableCollection<HandViewProps>)DataContext).Add(hand);
        }

        public const int ResctrictedHeightValue = 350;

        /// <summary>
        /// Caps the height at 350 and returns the same view, so the call can be chained after
        /// Create.
        /// </summary>
        public HandListView RestrictHeight()
        {
            MaxHeight = ResctrictedHeightValue;
            return this;
        }
    }
}
