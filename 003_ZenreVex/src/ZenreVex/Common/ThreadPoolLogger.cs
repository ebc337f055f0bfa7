/*
 * Whenever Action runs, it writes the thread pool's currently available worker and asynchronous
 * I/O thread counts to the main log session as watched integer values.
 */
using System;
using System.Threading;
using Common;
using Gurock.SmartInspect;

namespace ZenreVex.Common
{
    public class ThreadPoolLogger : ActionTimer
    {
        public ThreadPoolLogger() : base(10000)
        {
        }

        public override void Action()
        {
            int workerThreads;
            int asyncThreads;
            ThreadPool.GetAvailableThreads(out workerThreads, out asyncThreads);
            LogSessions.Main.WatchInt("Available threads: workerThreads", workerThreads);
            LogSessions.Main.WatchInt("Available threads: asyncThreads", asyncThreads);
        }
    }
}
