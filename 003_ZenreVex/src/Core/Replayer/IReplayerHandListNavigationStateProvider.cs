/*
 * Reports whether the replayer can move to the next or previous hand.
 */
namespace ZenreVex.Replayer
{
    public interface IReplayerHandListNavigationStateProvider
    {
        bool IsNextHandAvailable { get; }
        bool IsPreviousHandAvailable { get; }
    }
}
