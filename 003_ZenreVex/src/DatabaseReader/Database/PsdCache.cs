/*
 * Keeps one statistics record per player key in memory, loading it from the database on request or
 * creating an empty record, and writes records back through PsdSaveHelper. Both flush methods
 * snapshot the cached values while holding the dictionary lock, then save each item under that
 * item's own lock, so lookups are not blocked while saves run. Records changed by auto-import
 * carry a flag; flushing those saves and resets the flag, and memory pressure evicts only
 * unflagged entries.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Import;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public partial class PsdCache : KeyValueCache<NicknameRoom, PlayersStatisticsData>, IPlayerStatisticsDataProvider
    {
        public bool IsFlushing;

        public bool IsEmpty
        {
            get { return CachedItems.Count == 0; }
        }

        public override PlayersStatisticsData LoadItem(NicknameRoom player)
        {
            var psd = new PsdFromDatabaseProvider().GetPsd(player);
            // A player with no stored row still gets a blank record, with Player set so the cache
            // entry stays tied to its key.
            if (psd == null)
            {
                psd = new PlayersStatisticsData();
                psd.Player = player;
            }

            return psd;
        }

        public virtual void SavePsd(PlayersStatisticsData psd)
        {
            PsdSaveHelper.OverridePsdData(psd);
        }

        public virtual void FlushAllItems()
        {
            List<PlayersStatisticsData> itemsCopy = null;
            // The copy and the clear happen under the same lock, so a player requested after this
            // point is loaded again rather than read from a record that is being saved.
            lock (CachedItems)
            {
                itemsCopy = new List<PlayersStatisticsData>(CachedItems.Values);
                CachedItems.Clear();
            }

            for (int i = 0; i < itemsCopy.Count; i++)
            {
                var item = itemsCopy[i];
                lock (item)
                {
                    SavePsd(item);
                    // Once saved, the record is dropped from the snapshot list.
                    itemsCopy[i] = null;
                }
            }
        }

        public bool HasChangedAfterAutoImport()
        {
            lock (CachedItems)
            {
                // This uses the same filter as FlushChangedByAutoImport: records with no hands are
                // never counted as changed.
                return CachedItems.Values.Any(x => x.TotalHandsCount > 0 && x.IsChangedByAutoImport);
            }
        }

        public void FlushChangedByAutoImport()
        {
            LogSessions.AutoImport.EnterMethod("FlushChangedByAutoImport");
            List<PlayersStatisticsData> itemsCopy = null;
            lock (CachedItems)
            {
                // The values are copied but not cleared, so records stay cached after this flush.
                itemsCopy = new List<PlayersStatisticsData>(CachedItems.Values);
            }
            foreach (var item in itemsCopy.Where(x => x.TotalHandsCount > 0 && x.IsChangedByAutoImport))
            {
                lock (item)
                {
                    SavePsd(item);
                    // The flag is reset inside the item lock, right after the save, so a later
                    // call does not save the same record again.
                    item.IsChangedByAutoImport = false;
                }
            }

            LogSessions.AutoImport.LeaveMethod("FlushChangedByAutoImport");
        }

        protected virtual void MemoryLimitReachedHandler(MemoryEventArgs e)
        {
            lock (CachedItems)
            {
                // Flagged records hold changes that are not yet saved, so they stay in memory.
                CachedItems.RemoveAll(x => !x.Value.IsChangedByAutoImport);
            }
        }

        private void ClearCacheOnHudsClose(object s)
        {
            Clear();
        }

        private void ClearCache(object s)
        {
            Clear();
        }

        public virtual PlayersStatisticsData GetPsd(NicknameRoom player)
        {
            return GetItem(player);
        }
    }
}
