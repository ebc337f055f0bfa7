/*
 * Registers callbacks keyed by data id, player and game type, and runs them when that data
 * changes, for the changed game type and for each parent type ConfigGameTypes reports. Subjects
 * are held through weak references, so a callback whose subject was collected is removed the next
 * time it would fire. One lock guards the dictionary, while callbacks run outside it on a copied
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class PlayerDataEventAggregator
    {
        // key must be nickname, gametyoe based
        private object dictionaryLocker = new object();

        protected readonly Dictionary<DataKey, List<SubjectAction>> Subscribers = new Dictionary<DataKey, List<SubjectAction>>();

        public void Subscribe<T>(int dataId, NicknameRoom player, GameType gameType, T subject, Action<T> action)
        {
            lock (dictionaryLocker)
            {
                // The typed action is wrapped to take object and cast back to T, so subscribers of
                // any type share one list.
                Subscribers.AddOrAddToList(new DataKey { Dataid = dataId, Player = player, GameType = gameType },
                    new SubjectAction(subject, x => action((T)x)));
            }
        }

        protected void OnDataChanged(NicknameRoom player, int dataId, GameType originGameType)
        {
            // Union drops duplicates, so a parent equal to the origin type fires only once.
            var gameTypes = new[] { originGameType }.Union(ConfigGameTypes.I.GetParentGametypes(originGameType)).GetEnumerator();

            while (gameTypes.MoveNext())
            {
                var gameType = gameTypes.Current;

                var key = new DataKey { Player = player, Dataid = dataId, GameType = gameType };

                List<SubjectAction> actions;
                // Copying under the lock lets callbacks run unlocked and lets stale entries be
                // removed without breaking the loop.
                List<SubjectAction> snapshot = null;

                lock (dictionaryLocker)
                {
                    if (Subscribers.TryGetValue(key, out actions))
                        snapshot = actions.ToList();
                }

                if (snapshot != null)
                {
                    foreach (SubjectAction action in snapshot)
                    {
                        var target = action.SubjectWeakReference.Target;
                        if (target == null)
                        {
                            lock (dictionaryLocker)
                            {
                                // Removes from the stored list, not the copy.
                                actions.Remove(action);
                            }
                            continue;
                        }

                        action.Action(target);
                    }
                }
            }
        }

        protected struct SubjectAction
        {
            public WeakReference SubjectWeakReference;
            public Action<object> Action;

            public SubjectAction(object subject, Action<object> action)
            {
                SubjectWeakReference = new WeakReference(subject);
                Action = action;
            }
        }

        /// <summary>
        /// Used as a dictionary key through default struct equality over all three fields.
        /// </summary>
        protected struct DataKey
        {
            public int Dataid;
            public NicknameRoom Player;
            public GameType GameType;
        }
    }
}
