using Common;

namespace ZenreVex.Database
{
    public partial class PsdCache
    {
        /// <summary>
        /// The cache lets go of what it holds when the program's memory monitor (ZenreVexModule registers it) reaches
        /// its limit, and forgets every player's statistics when they are cleared (ClearAllStatistics), so that neither
        /// the HUD nor the next auto-import flush uses the old ones.
        /// </summary>
        public PsdCache()
        {
            Workflow.Get<MemoryMonitor>().MemoryLimitReached += MemoryLimitReachedHandler;
            Workflow.EventAggregator.GetEvent<StatisticsCleared>().Subscribe(ClearCache);
        }
    }
}
