using System;
using System.Threading;

namespace Common
{
    /// <summary>Watches for full garbage collections on a background thread and tells the observer.</summary>
    public class GCNotifier : IDisposable
    {
        private readonly IGCNotifierObserver _observer;
        private volatile bool _disposed;

        public GCNotifier(IGCNotifierObserver observer)
        {
            _observer = observer;
            GC.RegisterForFullGCNotification(10, 10);
            new Thread(Watch) { IsBackground = true, Name = "GCNotifier" }.Start();
        }

        private void Watch()
        {
            while (!_disposed)
            {
                if (GC.WaitForFullGCApproach(1000) == GCNotificationStatus.Succeeded && !_disposed)
                    _observer.OnFullGCApproach();

                if (GC.WaitForFullGCComplete(1000) == GCNotificationStatus.Succeeded && !_disposed)
                    _observer.OnFullGCCompleted();
            }
        }

        public void Dispose()
        {
            _disposed = true;
            GC.CancelFullGCNotification();
        }
    }
}
