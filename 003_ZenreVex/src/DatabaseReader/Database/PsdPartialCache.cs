/*
 * Cache variant that never reads the database: a missing player gets a blank record marked
 * partial. Flushing empties the cache and streams every record through one
 * SavePsdCachePartialCopyIn writer instead of SavePsd. Memory-limit events are ignored, so entries
 * stay until the next flush.
 */
using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Import;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public class PsdPartialCache : PsdCache
    {
        public override PlayersStatisticsData LoadItem(NicknameRoom player)
        {
            return new PlayersStatisticsData()
            {
                Player = player,
                IsPartial = true
            };
        }

        public override void FlushAllItems()
        {
            List<PlayersStatisticsData> itemsCopy = null;
            lock (CachedItems)
            {
                itemsCopy = new List<PlayersStatisticsData>(CachedItems.Values);
                CachedItems.Clear();
            }

            // One id is made per flush so counter entries from the same batch can be grouped.
            var id = IdHelper.GenerateUniqueId();
            using (var w = new SavePsdCachePartialCopyIn())
            {
                for (int i = 0; i < itemsCopy.Count; i++)
                {
                    LogSessions.Main.IncCounter(($"SavedPsd tot = {itemsCopy.Count}, {id}"));
                    var item = itemsCopy[i];
                    // The list slot is cleared before the write.
                    itemsCopy[i] = null;
                    lock (item)
                    {
                        w.Write(item);
                    }
                }
            }
        }

        protected override void MemoryLimitReachedHandler(MemoryEventArgs e)
        {
            return;
        }
    }
}
