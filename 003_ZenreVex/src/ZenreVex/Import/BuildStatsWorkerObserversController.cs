/*
 * Gathers progress from parallel build-stats worker observers and reports it through
 * IWorkerProgressProvider. Each observer calls OnBswStarted, OnBswPreviewStop, OnBswStopped or
 * OnBswCompleted, which update the shared flags and worker list under one lock and raise Started,
 * Stopping, Stopped or Completed. Counts, speed and percent are recomputed on every read by
 * summing over the registered workers. The first start of a run clears the list and starts the
 * clock, and the last worker to finish stops it.
 */
namespace ZenreVex.Import
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using global::Common;
    using Gurock.SmartInspect;
    using ZenreVex.Common;
    using ZenreVex.Properties;

    public class BuildStatsWorkerObserversController : IWorkerProgressProvider
    {
        /// <summary>
        /// Target total for ProgressPercents, e.g. 250 imported of 1000 gives 25.
        /// </summary>
        private int _handsCountToImport;

        public bool IsWorking;
        public bool IsStopping;
        public bool IsStopped;
        public bool IsCompleted;
        public Stopwatch Clock;

        private List<BuildStatsWorkerPararrelObserver> _workers;
        /// <summary>
        /// Guards _workers and the state flags, which worker threads change concurrently.
        /// </summary>
        private readonly object _locker;

        public int HandsCountToImport
        {
            get { return _handsCountToImport; }
            set { _handsCountToImport = value; }
        }

        // worker observer have started job
        public event Action Started;

        // at least one of observer is stopping
        public event Action Stopping;

        // all observers are stopped
        public event Action Stopped;

        // all observers are completed their jobs successfully
        public event Action Completed;

        public int HandsCountImported
        {
            get
            {
                int importedCount;
                lock (_locker)
                {
                    // Summing inside the lock keeps OnBswStarted from changing the list while it
                    // is enumerated.
                    importedCount = _workers.Sum(x => x.HandsProcessedCount);
                }
                return importedCount;
            }
        }

        public int ErrorCount
        {
            get
            {
                int count;
                lock (_locker)
                {
                    count = _workers.Sum(x => x.ErrorsCount);
                }
                return count;
            }
        }


        public double Speed
        {
            // Hands per second over the clock's elapsed time, e.g. 600 hands in 120 seconds gives
            // 5.
            get { return HandsCountImported/Clock.Elapsed.TotalSeconds; }
        }

        public bool PerformingProgresslessOperation
        {
            // The stopping phase counts as progressless, matching the description switching to
            // saving stats.
            get { return IsStopping; }
        }

        public double ProgressPercents
        {
            get { return HandsCountImported*100D/HandsCountToImport; }
        }

        public string ProgressDetails
        {
            // Gives imported/total, then the speed rounded to whole hands, each followed by its
            // resource label.
            get { return string.Format("{0}/{1} {3}, {2} {4}", HandsCountImported, HandsCountToImport, Speed.Rounded(0), ZenreVex.Properties.MainWindow.Hands, ZenreVex.Properties.MainWindow.HandsPerSecond); }
        }

        public string CurrentOperationDescription
        {
            get { return IsStopping ? ZenreVex.Properties.MainWindow.SavingStatsIntoDatabase : ZenreVex.Properties.MainWindow.BuildStatsOperationDescription; }
        }

        public TimeSpan ElapsedTime
        {
            get { return Clock.Elapsed; }
        }

        public void OnBswStarted(BuildStatsWorkerPararrelObserver observer)
        {
            lock (_locker)
            {
                // Only the first observer of a run, seen while IsWorking is false, starts the
                // clock, drops the previous run's workers and raises Started; later observers only
                // register.
                if (!IsWorking)
                {
                    Clock.Start();
                    _workers.Clear();
                    Started();
                }

                // Registering the same observer twice would double its counts in the sums.
                _workers.AddIfNotContains(observer);
                IsWorking = true;
            }
        }

        public void OnBswPreviewStop(BuildStatsWorkerPararrelObserver observer)
        {
            lock (_locker)
            {
                // Stopping is logged and raised once per stop; further preview stops only keep the
                // flag set.
                if (!IsStopping)
                {
                    LogSessions.Import.LogMessage("STOPPING import");
                    Stopping();
                }

                IsStopping = true;
            }
        }

        public void OnBswStopped(BuildStatsWorkerPararrelObserver observer)
        {
            lock (_locker)
            {
                // Until every registered observer has stopped working, calls here change nothing.
                if (_workers.All(x => !x.IsWorking))
                {
                    // Clearing IsStopping returns CurrentOperationDescription and
                    // PerformingProgresslessOperation to their working values.
                    IsStopping = false;

                    IsWorking = false;
                    IsStopped = true;
                    Clock.Stop();

                    Stopped();

                    LogSessions.Import.LogMessage("Import STOPPED");
                }
            }
        }

        public void OnBswCompleted(BuildStatsWorkerPararrelObserver observer)
        {
            lock (_locker)
            {
                // As with stopping, completion is declared only once no registered observer is
                // still working.
                if (_workers.All(x => !x.IsWorking))
                {
                    IsStopping = false;

                    IsWorking = false;
                    IsCompleted = true;
                    Clock.Stop();

                    Completed();

                    LogSessions.Import.LogMessage("Import COMPLETED");
                }
            }
        }
    }
}
