namespace ZenreVex.Replayer
{
    public interface IReplayerHandListNavigationObserver
    {
        void OnNextHand();
        void OnPreviousHand();
    }
}
