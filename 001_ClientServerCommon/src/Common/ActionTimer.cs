using System;
using System.Timers;

namespace Common
{
    /// <summary>Runs Action() every interval from its creation on, until disposed.</summary>
    public abstract class ActionTimer : IDisposable
    {
        private readonly Timer _timer;

        protected ActionTimer(int intervalMs)
        {
            _timer = new Timer(intervalMs) { AutoReset = true };
            _timer.Elapsed += (sender, args) => Action();
            _timer.Start();
        }

        public abstract void Action();

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
