/*
 * Forces a collection of all generations on demand and logs manual markers before and after it,
 * with the per-generation collection counts.
 */
using System;
using Gurock.SmartInspect;

namespace ZenreVex.Common
{
    public class GCHelper
    {
        public static void CollectAndLog()
        {
            LogSessions.Main.LogMessage($"GC.ApproachManual");

            GC.Collect();

            LogSessions.Main.LogMessage($"GC.CompletedManual: gen1 = {GC.CollectionCount(1)}, gen2 = {GC.CollectionCount(2)}, gen3 = {GC.CollectionCount(3)}");
        }
    }
}
