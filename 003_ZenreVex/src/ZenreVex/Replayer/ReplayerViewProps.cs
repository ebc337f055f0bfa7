/*
 * Bundles what a replayer view needs: the current hand, display options and hand-list context.
 * Create starts a fluent builder already seeded with the hand, and Validate checks the one
 * required field.
 */
using System;
using System.Runtime.CompilerServices;
using ZenreVex.DataView;

namespace ZenreVex.Replayer
{
    public class ReplayerViewProps
    {
        public HandViewProps CurrentHand;
        public ReplayerViewOptions Options;
        public ReplayerViewContext Context;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ReplayerViewPropsBuilder Create(HandViewProps hand)
        {
            return new ReplayerViewPropsBuilder()
                .Hand(hand);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Validate()
        {
            // Options and Context may stay null here, because only a missing CurrentHand is
            // rejected.
            if (CurrentHand == null) { throw new InvalidOperationException($"{nameof(CurrentHand)} can't be null"); }
        }
    }
}
