/*
 * Routes data-change notifications of type T to callbacks registered per data id, player and game
 * type. Subscribe stores each callback wrapped in a WeakDelegate under its key. OnDataChanged,
 * called by derived classes, looks up the same key, invokes each wrapper and drops those reporting
 * they are no longer alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class PlayerDataEventAggregator<T>
    {
        protected readonly Dictionary<DataKey, List<WeakDelegate>> Subscribers = new Dictionary<DataKey, List<WeakDelegate>>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Subscribe(int dataId, NicknameRoom player, GameType gameType, Action<T> action)
        {
            Subscribers.AddOrAddToList(new DataKey {Dataid = dataId, Player = player, GameType = gameType}, new WeakDelegate(action));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnDataChanged(NicknameRoom player, int dataId, GameType gameType, T dataObject)
        {
            var dataKey = new DataKey {Player = player, Dataid = dataId, GameType = gameType};
            if (Subscribers.TryGetValue(dataKey, out List<WeakDelegate> subscribers))
            {
                bool alive = false;

                // Iterates a copy, because removing from the list being enumerated would throw
                // InvalidOperationException.
                foreach (var subscriber in subscribers.ToList())
                {
                    subscriber.Invoke(out alive, dataObject);

                    if (!alive)
                    {
                        subscribers.Remove(subscriber);
                    }
                }
            }
        }

        /// <summary>
        /// As a struct dictionary key it compares by value across all three fields, so a
        /// notification reaches a subscriber only when id, player and game type all match.
        /// </summary>
        protected struct DataKey
        {
            public int Dataid;
            public NicknameRoom Player;
            public GameType GameType;
        }
    }
}
