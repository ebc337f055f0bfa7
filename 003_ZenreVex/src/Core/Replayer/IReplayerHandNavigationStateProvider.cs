/*
 * Exposes the current and last street and whether stepping one action forward or back is
 * available.
 */
using ZenreVex.Poker;
using System;

namespace ZenreVex.Replayer
{
    public interface IReplayerHandNavigationStateProvider
    {
        Streets CurrentStreet { get; }
        bool IsNextActionAvailable { get; }
        bool IsPreviousActionAvailable { get; }
        Streets LastStreet { get; }

        /// <summary>
        /// Signals that the properties above may have changed and should be re-read.
        /// </summary>
        event Action StateUpdated;
    }
}
