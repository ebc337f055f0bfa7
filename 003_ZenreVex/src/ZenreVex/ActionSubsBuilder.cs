/*
 * Builds, for each street of a hand, a lookup from a replay key to the action sequences that key
 * describes, so that patterns of actions can be matched by string. BuildSubs walks each street's
 * actions and files every lone fold under "F". For each ordered subset of the non-fold actions, it
 * adds that subset alone and the subset combined with nearby folds through
 * AddActionInListRecursive. ActionIndexes2Str makes keys by joining each chosen action's ShortAbbr
 * in street order, and ActionIndexesToListActions turns index sets back into action lists.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Runtime.CompilerServices;

using Common;

using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex
{
        public class ActionSubsBuilder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            public static Dictionary<Streets, Dictionary<string, List<List<ActionInHand>>>> BuildSubs(List<StreetData> streetDatas)
            {
                var res = new Dictionary<Streets, Dictionary<string, List<List<ActionInHand>>>>();

                foreach (var streetData in streetDatas)
                {
                    var street = streetData.Street;
                    var listActions = streetData.Actions;

                    var hashTable = new Dictionary<string, List<List<ActionInHand>>>();
                    // Dictionary.Add throws ArgumentException if two StreetData entries share a
                    // street, so each street must appear at most once.
                    res.Add(street, hashTable);

                    // Indexes are taken in list order, and the subsets produced from them feed
                    // both the key and the fold scan below.
                    var allActionsIndexes = listActions.Where(x => x.Type != ActionTypes.Fold).Select(x => x.IndexOnStreet).ToList();
                    foreach (var la in listActions)
                    {
                        if (la.Type != ActionTypes.Fold)
                        {
                            continue;
                        }

                        hashTable.AddOrAddToList("F", new List<ActionInHand>() { la });
                    }

                    foreach (var sub in allActionsIndexes.GetAllSubsOrdered())
                    {
                        var foldIndexs = new List<int>();
                        foreach (var a in listActions)
                        {
                            // A fold qualifies when it lies no more than one position before the
                            // subset's first action. For example, with non-fold actions at 0 and 2
                            // and a fold at 1, subset {0,2} collects fold 1.
                            if (a.Type == ActionTypes.Fold && sub.First() - 1 <= a.IndexOnStreet)
                            {
                                foldIndexs.Add(a.IndexOnStreet);
                            }
                            else if (a.Type != ActionTypes.Fold && a.IndexOnStreet > sub.Last())
                            {
                                // The scan stops at the first non-fold action past the subset's
                                // end, but folds that come before that action and after the
                                // subset's end are still collected.
                                break;
                            }
                        }

                        AddActionInListRecursive(foldIndexs, sub, listActions, hashTable);

                        // The bare subset is stored too; in the example above the key is built
                        // from actions 0 and 2 only, next to the 0,1,2 key added by the recursive
                        // step.
                        hashTable.AddOrAddToList(
                            ActionIndexes2Str(new List<int>(), sub, listActions),
                            ActionIndexesToListActions(sub, listActions));
                    }
                }

                return res;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]

            private static void AddActionInListRecursive(List<int> foldIndexes, List<int> notFoldIndexes, List<ActionInHand> listActions, Dictionary<string, List<List<ActionInHand>>> hashTable)
            {
                // Each collected fold is first added on its own next to the subset.
                foreach (var foldIndex in foldIndexes)
                {
                    var newSub = notFoldIndexes.ToList();
                    newSub.Add(foldIndex);

                    hashTable.AddOrAddToList(
                        ActionIndexes2Str(new List<int> { foldIndex }, notFoldIndexes, listActions),
                        ActionIndexesToListActions(newSub, listActions));
                }

                // subsets from foldIndexs array
                foreach (var foldIndexesSub in foldIndexes.GetSubs2())
                {
                    // Union avoids duplicate indexes, and the sorting in
                    // ActionIndexesToListActions restores street order.
                    var newSub = notFoldIndexes.Union(foldIndexesSub).ToList();
                    hashTable.AddOrAddToList(ActionIndexes2Str(foldIndexesSub, notFoldIndexes, listActions),
                        ActionIndexesToListActions(newSub, listActions));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]

            private static string ActionIndexes2Str(List<int> foldIndexes, List<int> actionIndexes, List<ActionInHand> listActions)
            {
                string replayStr = null;
                // Walking listActions rather than the index lists keeps the abbreviations in
                // street order, whatever order the indexes arrive in. If nothing matches, the
                // result stays null.
                foreach (var ac in listActions)
                {
                    if (actionIndexes.Contains(ac.IndexOnStreet) || foldIndexes.Contains(ac.IndexOnStreet))
                    {
                        replayStr += ac.ShortAbbr;
                    }
                }

                return replayStr;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]

            private static List<ActionInHand> ActionIndexesToListActions(List<int> indexes, List<ActionInHand> actions)
            {
                // Sorted indexes are used directly as positions in the list, so this relies on
                // each action's IndexOnStreet equaling its position in it.
                return indexes.SortBy(x => x).Select(x => actions[x]).ToList();
            }
        }
}
