/*
 * Tracks one stats-building run: it counts handled hands and errors under a shared lock, times the
 * run with a stopwatch, and exposes speed, percent progress and a progress string for display. The
 * calls arrive in order. OnPreviewStarted raises Started, and OnStarted starts Clock and the speed
 * timer. OnItemHandled restarts Clock on the first hand. OnStopped or OnCompleted then halts
 * timing, raises Completed, logs a summary and sends telemetry. Saving the players cache pauses
 * Clock and times the save separately. Clock and _logSpeedTimer are never created in this class,
 * so they must be assigned before OnStarted, Speed or ElapsedTime are used.
 */
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Properties;
using ZenreVex.Telemetry;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;

namespace ZenreVex.Import
{
    /// <summary>
    /// Used to gather info about progress, errors, displays progress of playersStats building.
    /// </summary>
    public partial class BuildStatsWorkerObserver : IBuildStatsWorkerObserver, IEnumerationWorkerObserver<Hand>, IWorkerObserver, IProgressProvider, IDisposable
    {
        /// <summary>
        /// Increased only under _onNextLocker, but Speed, ProgressPercents and ProgressDetails read
        /// it without the lock, so a displayed value may trail by a hand or two.
        /// </summary>
        public int HandsProcessedCount;
        public int HandsCountToImport;
        /// <summary>
        /// Stopwatch that measures building stats
        /// </summary>
        public Stopwatch Clock;
        /// <summary>
        /// Is working (building stats)
        /// </summary>
        public bool IsWorking;
        /// <summary>
        /// Is stopping (building)
        /// </summary>
        public bool IsStopping;
        /// <summary>
        /// Is saving players stats cache
        /// </summary>
        public bool IsSavingPlayers;
        public int ErrorsCount;
        readonly object _onNextLocker = new object();
        /// <summary>
        /// Stopwatch that measures saving players stats
        /// </summary>
        public Stopwatch SavingPlayersClock;

        /// <summary>
        /// Hands per second, rounded to a whole number; the guard returns 0 before Clock has run,
        /// avoiding a division by zero. Example: 1500 hands after 2.5 s gives 600.
        /// </summary>
        public double Speed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Clock.Elapsed.TotalSeconds <= 0 ? 0 : Math.Round(HandsProcessedCount / Clock.Elapsed.TotalSeconds);
        }

        /// <summary>
        /// The double cast avoids integer division, which would show 0 until the run finishes.
        /// Example: 250 of 1000 hands gives 25; with HandsCountToImport at 0 it shows 0.
        /// </summary>
        public double ProgressPercents
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => HandsCountToImport == 0 ? 0 : (double)HandsProcessedCount / HandsCountToImport * 100;
        }

        public event Action FirstItemHandled = delegate { };

        /// <summary>
        /// Handles new item passed from enumerator
        /// </summary>
        /// <param name="item"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnItemHandled(Hand item)
        {
            // Items can be handled from several threads, so the lock makes the first-item check
            // and the increment atomic and lets FirstItemHandled fire exactly once.
            lock (_onNextLocker)
            {
                if (!_firstItemAlreadyHandled)
                {
                    _firstItemAlreadyHandled = true;
                    FirstItemHandled?.Invoke();
                    // Restarting discards the time between OnStarted and the first hand, so Speed
                    // and ElapsedTime measure only the processing itself.
                    Clock.Restart();
                }

                ++HandsProcessedCount;
            }
        }

        /// <summary>
        /// Called before preview handling starts
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPreviewStarted()
        {
            IsWorking = true;
            Started();
        }

        /// <summary>
        /// Called when handling starts
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnStarted()
        {
            Clock.Start();
            _logSpeedTimer.Start();
        }

        /// <summary>
        /// Called before handling item preview stops
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPreviewStopped()
        {
            LogSessions.Import.LogMessage("STOPPING building stats");
            // Only marks the stop as requested; OnStopped clears the flag once handling has
            // actually ended.
            IsStopping = true;
        }

        /// <summary>
        /// Called when handling stops
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnStopped()
        {
            // Same shutdown as OnCompleted except for the log wording and the telemetry event, so
            // changes to one usually belong in both.
            Clock.Stop();
            _logSpeedTimer.Stop();
            IsWorking = false;
            IsStopping = false;
            Completed();
            // Speed here is based on Clock.Elapsed, which excludes any players-cache save because
            // OnPreviewSavePlayersCache stopped Clock.
            LogSessions.Import.LogMessage(
                $"Building stats STOPPED. \nTime={Clock.Elapsed}, \nHandsCount = {HandsProcessedCount}/{HandsCountToImport}({ProgressPercents.Rounded(0)}%), \nErrors = {ErrorsCount}, \nSpeed = {Speed.Rounded(0)} h/s");
            Telemetric.TrackEvent(TeleEvents.BuildStatsStopped,
                TeleMetrics.HandsPerSecond, Speed,
                TeleMetrics.TotalHands, HandsProcessedCount,
                TeleMetrics.ErrorsCount, ErrorsCount);
        }

        /// <summary>
        /// Called when handling completes
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCompleted()
        {
            Clock.Stop();
            _logSpeedTimer.Stop();
            IsWorking = false;
            IsStopping = false;
            Completed();
            LogSessions.Import.LogMessage(
                $"Building stats COMPLETED \nTime={Clock.Elapsed}, \nHandsCount = {HandsProcessedCount}/{HandsCountToImport}({ProgressPercents.Rounded(0)}%), \nErrors = {ErrorsCount}, \nSpeed = {Speed.Rounded(0)} h/s");
            Telemetric.TrackEvent(TeleEvents.BuildStatsCompleted,
                TeleMetrics.HandsPerSecond, Speed,
                TeleMetrics.TotalHands, HandsProcessedCount,
                TeleMetrics.ErrorsCount, ErrorsCount);
        }

        /// <summary>
        /// Called when saving players stats
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPreviewSavePlayersCache()
        {
            // Stopping Clock keeps saving time out of Speed and ElapsedTime; nothing in this class
            // starts Clock again after the save.
            Clock.Stop();
            SavingPlayersClock = Stopwatch.StartNew();
            IsSavingPlayers = true;
            // Switches the display to an operation without a percentage; this class never sets it
            // back to false.
            PerformingProgresslessOperation = true;
            CurrentOperationDescription = MainWindow.SavingStatsIntoDatabase;
            CurrentOperationChanged();
        }

        /// <summary>
        /// Called when players stats were saved
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayersCacheSaved()
        {
            // SavingPlayersClock is created in OnPreviewSavePlayersCache, so calling this method
            // without that one first throws NullReferenceException.
            SavingPlayersClock.Stop();
            IsSavingPlayers = false;
            LogSessions.Import.LogMessage("Players cache SAVED. TimeToSave= " + SavingPlayersClock.Elapsed);
        }

        /// <summary>
        /// Called when either parsing or savings errors occurs
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnErrorInHand(Hand hand)
        {
            // Uses the same lock as OnItemHandled, so error and hand counts update safely from
            // concurrent handlers.
            lock (_onNextLocker)
            {
                ErrorsCount++;
            }
        }

        /// <summary>
        /// Stays null until the first hand is counted, so no progress text appears before work
        /// begins.
        /// </summary>
        public string ProgressDetails
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => HandsProcessedCount > 0 ?
                $"{HandsProcessedCount}/{HandsCountToImport} {MainWindow.Hands}, {Speed.Rounded(0)} {MainWindow.HandsPerSecond}"
                : null;
        }

        public string CurrentOperationDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _currentOperationDescription;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _currentOperationDescription = value;
        }

        public TimeSpan ElapsedTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Clock.Elapsed;
        }

        public bool PerformingProgresslessOperation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _performingProgresslessOperation;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _performingProgresslessOperation = value;
        }

        /// <summary>
        /// Each event starts with an empty delegate, which lets the class invoke Started(),
        /// Completed() and CurrentOperationChanged() without null checks.
        /// </summary>
        public event Action CurrentOperationChanged = delegate { };

        public event Action Started = delegate { };

        public event Action Completed = delegate { };

        public event Action Changed = delegate { };

        private bool _firstItemAlreadyHandled;
        private string _currentOperationDescription;
        private bool _performingProgresslessOperation;
        public System.Timers.Timer _logSpeedTimer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The null check covers an observer disposed before a timer was assigned.
            _logSpeedTimer?.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogSpeedTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            LogSessions.Import.WatchDouble("Build stats speed", Speed);
        }
    }
}
