/*
 * Base for workers that take items from an enumerator and pass each one to Handle until the items
 * run out or Stop is called. Start runs the whole loop on the calling thread and returns only
 * after OnStopped or OnCompleted. Each item is taken under a lock on the enumerator, so workers
 * given the same enumerator each receive different items.
 */
using System.Collections.Generic;

namespace ZenreVex.Import
{
    /// <summary>
    /// Class enumerates items in collection passed and does work for each item by calling Handle method.
    /// </summary>
    public abstract class EnumerationWorker<T> : Worker
    {
        public abstract void Handle(T item);

        private IEnumerationWorkerObserver<T> _enumerationWorkerObserver;

        public IEnumerationWorkerObserver<T> EnumerationWorkerObserver
        {
            get { return _enumerationWorkerObserver; }
            set
            {
                _enumerationWorkerObserver = value;
                // Also sets the base WorkerObserver, so the base class's start and stop notices
                // reach this same observer.
                WorkerObserver = value;
            }
        }

        private IEnumerator<T> _enumerator;

        public IEnumerator<T> Enumerator
        {
            get { return _enumerator; }
            set { _enumerator = value; }
        }

        public EnumerationWorker(IEnumerator<T> enumerator)
        {
            Enumerator = enumerator;
        }

        public override void Start()
        {
            lock (LockObject)
            {
                // A stop that is still pending makes Start return at once, with no notices and no
                // work.
                if (IsStopping)
                {
                    return;
                }

                if (EnumerationWorkerObserver != null)
                {
                    EnumerationWorkerObserver.OnPreviewStarted();
                }

                base.Start();
            }

            while (!StopRequested)
            {
                T item;
                // MoveNext and Current are read under one lock so that no other thread can advance
                // the enumerator between the two calls.
                lock (Enumerator)
                {
                    if (!Enumerator.MoveNext())
                    {
                        break;
                    }

                    item = Enumerator.Current;
                }

                // Handle runs outside the lock, so other workers can keep taking items. A stop
                // request is only seen after the current item finishes.
                Handle(item);
                OnItemHandled(item);
            }

            // This tells a requested stop apart from the items running out. Clearing both flags
            // afterwards lets Start run again, because the base Start throws while IsStopping is
            // set.
            if (StopRequested)
            {
                StopRequested = false;
                OnStopped();
                IsStopping = false;
            }
            else
            {
                OnCompleted();
            }
        }

        protected void OnItemHandled(T item)
        {
            if (EnumerationWorkerObserver != null)
            {
                EnumerationWorkerObserver.OnItemHandled(item);
            }
        }
    }
}
