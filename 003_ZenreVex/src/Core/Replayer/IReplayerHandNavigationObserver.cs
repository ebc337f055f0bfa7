/*
 * Callbacks for stepping one action either way, jumping to a street, resetting, or skipping to the
 * end.
 */
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
    public interface IReplayerHandNavigationObserver
    {
        void OnNextAction();
        void OnPreviousAction();
        void OnSwitchStreet(Streets street);
        void OnReset();
        void OnSkipToEnd();
    }
}
