/*
 * Once Start is called, a timer writes used and available memory from the memory provider to the
 * main log session as watched values every ten seconds.
 */
using System;
using System.Timers;
using Common;
using static Common.Workflow;
using Gurock.SmartInspect;
using ZenreVex.Import;

namespace ZenreVex.Common
{
    public partial class MemoryLogger
    {
        private Timer _timer;
        private MemoryProvider _memoryProvider;
        private bool _isImporting;

        public MemoryLogger Start()
        {
            // The interval is in milliseconds, and this System.Timers timer raises Elapsed on a
            // thread-pool thread rather than the caller's thread.
            _timer = new Timer(10000);
            _timer.Elapsed += OnTimerElapsed;
            _timer.Start();

            return this;
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs args)
        {
            LogSessions.Main.WatchDouble("Memory used", _memoryProvider.GetUsedMemory());
            LogSessions.Main.WatchDouble("Memory available", _memoryProvider.GetAvailableMemoryMb());
        }
    }
}
