/*
 * Sends a memory-usage metric to telemetry every ten minutes after Start, tagged with whether a
 * manual import is running; import start and stop events toggle the flag that each tick reads.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Import;
using ZenreVex.Telemetry;
using static Common.Workflow;

namespace ZenreVex.Common
{
    public class MemoryTelemetry
    {
        private Timer _timer;
        private MemoryProvider _memoryProvider;
        private bool _isImporting;

        public MemoryTelemetry Start()
        {
            _memoryProvider = new MemoryProvider();
            // 600000 ms is ten minutes, so the first sample comes one full interval after Start.
            _timer = new Timer(600000);
            _timer.Elapsed += OnTimerElapsed;
            _timer.Start();

            GetEvent<ManualImportStarted>().Subscribe((o) => _isImporting = true);
            GetEvent<ManualImportStopped>().Subscribe((o)  => _isImporting = false);

            return this;
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs args)
        {
            // The flag is sent as the text "True" or "False".
            Telemetric.Main.TrackMetric(TeleMetrics.UsedMemoryMb, _memoryProvider.GetUsedMemory(), new Dictionary<string, string>()
            {
                {TeleProperties.IsImporting, _isImporting.ToString()}
            });
        }
    }
}
