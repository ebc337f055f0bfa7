/*
 * Flushes the PsdCache of every per-thread BuildStatsHelper, both on a timer tick and when the
 * import memory monitor reports a limit. Each trigger runs SavePlayers on a task, stores it in
 * FirstTask and blocks until it ends. SavePlayers serialises flushes under syncRoot, pauses the
 * memory monitor while flushing, then forces a garbage collection before starting it again.
 * IsSavingPlayers and disposed let either trigger skip work.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using Timer = System.Timers.Timer;

namespace ZenreVex.Import
{
    public class SavePlayersManager : IDisposable
    {
        /// <summary>
        /// Only Values is read here, which enumerates the helper of every thread; ThreadLocal
        /// allows that only when it was created with value tracking enabled.
        /// </summary>
        private readonly ThreadLocal<BuildStatsHelper> buildStatsHelper;
        private readonly MemoryMonitor importMemoryMonitor;
        private readonly Timer timer;
        /// <summary>
        /// Both handlers read this without taking the lock, so a trigger that fires during a save
        /// returns instead of queuing a second flush.
        /// </summary>
        public bool IsSavingPlayers;
        private readonly object syncRoot = new object();
        private bool disposed;
        public bool CriticalMemoryMode;
        /// <summary>
        /// Holds the save started by a trigger until it finishes; null when no triggered save is
        /// running, so the wait returns at once.
        /// </summary>
        private Task FirstTask;

        public SavePlayersManager(ThreadLocal<BuildStatsHelper> buildStatsHelper)
        {
            this.buildStatsHelper = buildStatsHelper;
            importMemoryMonitor = new MemoryMonitor(new Database.Services.ImportMemoryLimitPolicy(8000f), 3000, LogSessions.Import);

            importMemoryMonitor.MemoryLimitReached += ImportMemoryMonitor_MemoryLimitReached;
            // The config value is in seconds and Timer.Interval is in milliseconds, so a setting
            // of 60 gives 60000.
            timer = new Timer {Interval = ConfigImport.SavePlayersCacheIntervalSec * 1000};
            timer.Elapsed += Timer_Elapsed;
            importMemoryMonitor.Start();
            timer.Start();
        }

        public void WaitUntillSavePlayersFininshed()
        {
            FirstTask?.Wait();
        }

        public void SavePlayers()
        {
            var lockTaken = false;
            try
            {
                // Only one flush runs at a time, and Dispose takes the same lock, so it waits for
                // a save in progress.
                Monitor.Enter(syncRoot, ref lockTaken);

                LogSessions.Import.EnterMethod("SavePlayersManager.SavePlayers");
                IsSavingPlayers = true;
                var stopwatch = Stopwatch.StartNew();

                //Не сторим если все кэши пустые
                if (buildStatsHelper.Values.All(x => x.PsdCache.IsEmpty))
                {
                    LogSessions.Import.LogWarning("Skipping SavePlayers because PsdCaches are empty");
                }
                else
                {
                    //Во избежании бесконечной рекурсии
                    importMemoryMonitor.Stop();

                    try
                    {
                        buildStatsHelper.Values.ForEach(x => x.PsdCache.FlushAllItems());
                    }
                    finally
                    {
                        // This runs even if a flush throws. After 1.5 s it collects garbage and
                        // then restarts the monitor, and Wait keeps the lock held until the
                        // monitor is running again.
                        Task.Delay(1500).ContinueWith((a) => GCHelper.CollectAndLog()).ContinueWith(a => importMemoryMonitor.Start()).Wait();
                    }
                }

                stopwatch.Stop();
                IsSavingPlayers = false;
                LogSessions.Import.LeaveMethod($"SavePlayersManager.SavePlayers, {stopwatch.ElapsedMilliseconds}ms");
            }
            finally
            {
                // Cleared here as well so an exception cannot leave the flag set and make both
                // triggers skip every later save.
                IsSavingPlayers = false;
                if (lockTaken)
                    Monitor.Exit(syncRoot);
            }
        }


        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
           if (disposed || IsSavingPlayers) return;
            LogSessions.Import.LogMessage("Going to save players by timer tick");
            FirstTask = Task.Run(() => SavePlayers());
            // Blocking makes the timer callback last as long as the save.
            FirstTask.Wait();
            FirstTask = null;
        }

        private void ImportMemoryMonitor_MemoryLimitReached(MemoryEventArgs args)
        {
            if (args.OverpassMemoryLimit == false)
            {
                LogSessions.Import.LogWarning($"Memory limit reached WITHOUR OVERPASS LIMITS: {args}");
            } else
            {
                LogSessions.Import.LogWarning($"Memory limit reached: {args}");
            }

            if (IsSavingPlayers || disposed) return;

            // Critical mode is set only when the limit was reached with OverpassMemoryLimit false.
            if (args.OverpassMemoryLimit == false)
            {
                CriticalMemoryMode = true;
            }

            LogSessions.Import.LogMessage("Going to save players because memory limit reached");
            FirstTask = Task.Run(() => SavePlayers());
            FirstTask.Wait();
            FirstTask = null;
        }

        public void Dispose()
        {
            var lockTaken = false;
            try
            {
                Monitor.Enter(syncRoot, ref lockTaken);

                // Both handlers check this flag, so no new save starts after disposal.
                disposed = true;
                importMemoryMonitor?.Dispose();
                timer?.Dispose();
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(syncRoot);
            }
        }
    }
}
