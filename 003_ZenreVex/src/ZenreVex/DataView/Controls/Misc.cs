/*
 * Declares a provider that, given a Hand, returns lists of hand-id view properties and
 * initial-hand view properties for a replayer.
 */
#pragma warning disable 1591
namespace ZenreVex.DataView.Controls
{
    using System.Collections.Generic;
    using ZenreVex.ParseAndProcess;

    public interface IReplayerHandListProvider
    {
        List<HandIdViewProps> GetReplayerHandList(Hand hand);
        List<HandViewProps> GetReplayerInitialHands(Hand hand);
    }
}
#pragma warning restore 1591
