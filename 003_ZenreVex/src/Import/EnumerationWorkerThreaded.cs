/*
 * Processes items from one shared enumerator on several tasks at once. Start launches the tasks,
 * and each one takes the next item under a lock and handles it outside the lock, until items run
 * out or a stop is requested. As each task ends it leaves the shared task list, and only the last
 * one reports completion or finishes the stop.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZenreVex.Import
{
    /// <summary>
    /// Class enumerates items in collection passed and does work for each item by calling Handle method.
    /// Class starts more than one enumeration thread to process items faster.
    /// </summary>
    public abstract class EnumerationWorkerThreaded<T> : EnumerationWorker<T>
    {
        private readonly int _threadsCount;
        private List<Task> _tasks;

        protected EnumerationWorkerThreaded(IEnumerator<T> enumerator, int threadsCount)
            : base(enumerator)
        {
            _tasks = new List<Task>();
            _threadsCount = threadsCount;
        }

        public override void Start()
        {
            if (WorkerObserver != null)
            {
                WorkerObserver.OnPreviewStarted();
            }

            if (IsStopping)
            {
                throw new System.InvalidOperationException("Tying to start EnumerationWorker while it is stopping");
            }

            // Holding this lock while adding tasks makes an early OnTaskCompleted wait, so it
            // cannot find an empty list and report completion before every task is registered.
            lock (_tasks)
            {
                for (int i = 0; i < _threadsCount; i++)
                {
                    Thread.Sleep(100);
                    Task task = Task.Factory.StartNew(WorkerThread);
                    _tasks.Add(task);
                    task.ContinueWith(OnTaskCompleted);
                }
            }

            OnStarted();
        }

        public void WorkerThread()
        {
            while (!StopRequested)
            {
                T item;
                // MoveNext and Current run together under the lock so two tasks cannot advance the
                // enumerator between each other's calls.
                lock (Enumerator)
                {
                    if (!Enumerator.MoveNext())
                    {
                        break;
                    }

                    item = Enumerator.Current;
                }

                Handle(item);
                OnItemHandled(item);
            }
        }

        public void OnTaskCompleted(Task task)
        {
            lock (_tasks)
            {
                _tasks.Remove(task);

                if (_tasks.Count != 0)
                {
                    return;
                }
            }

            // Only the last task gets here; a set StopRequested means it ended because of a stop,
            // not because the items ran out.
            if (!StopRequested)
            {
                OnCompleted();
            }
            else
            {
                StopRequested = false;
                OnStopped();
                IsStopping = false;
            }
        }
    }
}
