/*
 * Base start and stop lifecycle for workers. Start and Stop run under LockObject, raise events and
 * notify an optional observer. Stop only sets flags. A subclass checks StopRequested and then
 * calls OnStopped or OnCompleted itself, and each of these raises its event before calling the
 * observer. Start throws while IsStopping is set, so a subclass has to clear IsStopping once it
 * has stopped.
 */
using System;

namespace ZenreVex.Import
{
    /// <summary>
    /// Worker is a class that supports Start, Stop, and Completed operations and is observable using IWorkerObserver system
    /// </summary>
    public abstract class Worker
    {
        public IWorkerObserver WorkerObserver;
        private bool _stopRequested = false;

        protected bool StopRequested
        {
            get { return _stopRequested; }
            set { _stopRequested = value; }
        }

        public bool IsStopping = false;
        protected object LockObject = new object();

        /// <summary>
        /// The empty default delegates let these events be raised without null checks when nothing
        /// has subscribed.
        /// </summary>
        public event Action<Worker> Started = delegate { };

        public event Action<Worker> Stopped = delegate { };

        public event Action<Worker> Completed = delegate { };

        public virtual void Start()
        {
            lock (LockObject)
            {
                if (WorkerObserver != null)
                {
                    // The preview notice goes out before the IsStopping check, so the observer
                    // receives it even when Start then throws.
                    WorkerObserver.OnPreviewStarted();
                }

                if (IsStopping)
                {
                    throw new InvalidOperationException("Tying to start EnumerationWorker while it is stopping");
                }

                // Clears a stop request left over from an earlier run, so that the new run is not
                // cancelled at once.
                StopRequested = false;
                OnStarted();
            }
        }

        virtual public void Stop()
        {
            lock (LockObject)
            {
                if (WorkerObserver != null)
                {
                    WorkerObserver.OnPreviewStopped();
                }

                // IsStopping stays true until a subclass clears it, and any Start call made before
                // then throws.
                IsStopping = true;
                StopRequested = true;
            }
        }

        virtual protected void OnStarted()
        {
            Started(this);

            if (WorkerObserver != null)
            {
                WorkerObserver.OnStarted();
            }
        }

        virtual protected void OnCompleted()
        {
            Completed(this);

            if (WorkerObserver != null)
            {
                WorkerObserver.OnCompleted();
            }
        }

        virtual protected void OnStopped()
        {
            Stopped(this);

            if (WorkerObserver != null)
            {
                WorkerObserver.OnStopped();
            }
        }
    }
}
