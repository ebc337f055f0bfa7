using System;
using System.Timers;
using Gurock.SmartInspect;

namespace Common
{
    /// <summary>Checks the memory every interval and raises MemoryLimitReached when the policy says the limit is reached.</summary>
    public class MemoryMonitor : IDisposable
    {
        private readonly IMemoryLimitReachedPolicy _policy;
        private readonly Session _log;
        private readonly MemoryProvider _memoryProvider = new MemoryProvider();
        private readonly Timer _timer;

        public event Action<MemoryEventArgs> MemoryLimitReached;

        public MemoryMonitor(IMemoryLimitReachedPolicy policy, int intervalMs, Session log)
        {
            _policy = policy;
            _log = log;
            _timer = new Timer(intervalMs) { AutoReset = true };
            _timer.Elapsed += (sender, args) => Check();
        }

        public MemoryMonitor Start()
        {
            _timer.Start();
            return this;
        }

        public void Stop()
        {
            _timer.Stop();
        }

        /// <summary>One check; true when the limit was reached (and the event raised).</summary>
        private bool Check()
        {
            float available = _memoryProvider.GetAvailableMemoryMb();
            float used = _memoryProvider.GetUsedMemory();
            if (!_policy.IsOutOfMemoryLimit(available, used))
                return false;

            var args = new MemoryEventArgs
            {
                AvailableMemoryMb = available,
                UsedMemoryMb = used,
                // the limit that would be reached even with a process using nothing is the machine's, not ours
                OverpassMemoryLimit = !_policy.IsOutOfMemoryLimit(available, 0f)
            };

            _log?.LogWarning("Memory limit reached: " + args);
            MemoryLimitReached?.Invoke(args);
            return true;
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
