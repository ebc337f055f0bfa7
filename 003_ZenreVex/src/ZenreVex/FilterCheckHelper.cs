/*
 * Runs a filter over many hands in parallel and reports each hand's cases and opportunities to an
 * observer. CheckHands fans hands out with PLINQ and calls CheckFilter for each one. CheckFilter
 * builds a fresh HandAnalyzer per hand and returns its case and opportunity flags keyed by string.
 * The observer is called from several worker threads at once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Database;
using ZenreVex.FilterEditor;
using ZenreVex.ParseAndProcess;
using System;

using Common;

namespace ZenreVex
{
        public class FilterCheckHelper
        {
            private static Model.FilterCheckProxyProvider filterCheckProxyProvider = Workflow.Get<Model.FilterCheckProxyProvider>();

            [MethodImpl(MethodImplOptions.NoInlining)]

            public static void CheckHands(FilterCheckProxy filter, IEnumerable<Hand> hands, IFilterCheckObserver observer, CancellationToken cancellationToken, IRegHelper iRegHelper, IActionHitsStatRanges iActionHitsStatRanges)
            {
                // WithCancellation stops the run by throwing OperationCanceledException once the
                // token is cancelled.
                hands.CatchExceptions().AsParallel().WithCancellation(cancellationToken).ForAll(hand =>
                {
                    try
                    {
                        // Every hand is reported as processed before the check runs, so it is
                        // counted even when the check throws.
                        observer.OnHandProcessed(hand);

                        var caseOppPairs = CheckFilter(filter, hand, iActionHitsStatRanges);
                        if (caseOppPairs != null && caseOppPairs.Count > 0)
                        {
                            foreach (var caseOppPair in caseOppPairs)
                            {
                                // A key can be reported as a case, an opportunity, both, or
                                // neither.
                                if (caseOppPair.Value.Case)
                                {
                                    observer.OnCaseFound(hand, caseOppPair.Key);
                                }

                                if (caseOppPair.Value.Opp)
                                {
                                    observer.OnOpportunitiyFound(hand, caseOppPair.Key);
                                }
                            }
                        }
                    }
                    catch (ZenreVex.Common.HandProcessingException)
                    {
                    }
                    catch (CheckFilterException)
                    {
                    }
                });
            }

            [MethodImpl(MethodImplOptions.NoInlining)]

            public static Dictionary<string, HitCaseOpp> CheckFilter(FilterCheckProxy filter, Hand hand, IActionHitsStatRanges iActionHitsStatRanges)
            {
                if (filter == null)
                {
                    throw new ArgumentNullException(nameof(filter));
                }

                if (hand == null)
                {
                    throw new ArgumentNullException(nameof(hand));
                }


                // A new analyzer for each call means parallel hands share no analyzer state.
                var handAnalyzer = new HandAnalyzer(hand, iActionHitsStatRanges);
                // The result can be null or empty. CheckHands treats both as no hits.
                var caseOppPairsGot = handAnalyzer.CheckFilter(filter);

                return caseOppPairsGot;
            }
        }
}
