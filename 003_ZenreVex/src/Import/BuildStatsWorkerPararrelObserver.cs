/*
 * Tracks one build-stats worker for a controller. It counts handled hands and errors, sets the
 * working, stopping and saving flags, and passes start, preview-stop, stop and completion notices
 * on to Controller. Controller and SavingPlayersClock are not created here, so both must be
 * assigned before the matching callbacks run.
 */
using System.Diagnostics;
using Common;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Import
{
    /// <summary>
    /// Class is used to update progress bar when stats are built for hands
    /// </summary>
    public class BuildStatsWorkerPararrelObserver : IBuildStatsWorkerObserver
    {
        public BuildStatsWorkerObserversController Controller { get; set; }
        public int HandsProcessedCount = 0;
        public bool IsWorking = false;
        public bool IsStopping = false;
        public bool IsSavingPlayers = false;
        public int ErrorsCount = 0;
        public Stopwatch SavingPlayersClock;

        public void OnItemHandled(Hand item)
        {
            HandsProcessedCount++;
        }

        public void OnPreviewStarted()
        {
            IsWorking = true;
        }

        public void OnStarted()
        {
            Controller.OnBswStarted(this);
        }

        public void OnPreviewStopped()
        {
            IsStopping = true;
            Controller.OnBswPreviewStop(this);
        }

        public void OnStopped()
        {
            // Both flags are cleared before the controller is told, so the controller sees this
            // worker as idle. OnCompleted does the same.
            IsStopping = false;
            IsWorking = false;
            Controller.OnBswStopped(this);
        }

        public void OnCompleted()
        {
            IsStopping = false;
            IsWorking = false;
            Controller.OnBswCompleted(this);
        }

        public void OnPreviewSavePlayersCache()
        {
            IsSavingPlayers = true;
            // Restart zeroes the elapsed time, so each save is timed on its own and earlier saves
            // do not add up.
            SavingPlayersClock.Restart();
        }

        public void OnPlayersCacheSaved()
        {
            IsSavingPlayers = false;
            SavingPlayersClock.Stop();
            // Logs the save time in seconds as a double; for example, 1500 ms is logged as 1.5.
            Logger.Main.WatchDouble("SavinglayersCacheParallelTime", SavingPlayersClock.Elapsed.TotalSeconds);
        }

        public void OnErrorInHand(Hand hand)
        {
            ErrorsCount++;
        }
    }
}
