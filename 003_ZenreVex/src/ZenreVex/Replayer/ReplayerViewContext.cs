/*
 * Holds the hand lists a replayer view works from. These are the navigable hand IDs and the
 * preloaded hand data, both fetched from an optional provider for the current hand.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenreVex.DataView;
using ZenreVex.DataView.Controls;

namespace ZenreVex.Replayer
{
    public class ReplayerViewContext
    {
        public List<HandIdViewProps> Hands;
        public List<HandViewProps> LoadedHands;
        public bool IsEditorsPreview;

        [MethodImpl(MethodImplOptions.NoInlining)] public ReplayerViewContext() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReplayerViewContext(IReplayerHandListProvider provider, HandViewProps currentHand)
        {
            // A null provider leaves both lists null. currentHand must still be non-null, or
            // reading currentHand.Hand throws.
            Hands = provider?.GetReplayerHandList(currentHand.Hand);
            LoadedHands = provider?.GetReplayerInitialHands(currentHand.Hand);
        }
    }
}
