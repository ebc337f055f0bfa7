using System.Diagnostics;
using Gurock.SmartInspect;

namespace Common
{
    /// <summary>The Common library's own log session.</summary>
    public static class Logger
    {
        public static SessionAdvanced Main = new SessionAdvanced(SiAuto.Si, "Common", null);

        static readonly object checkTimeLock = new object();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static long? lastPassedMs;

        /// <summary>
        /// Time gate: true on the first call and then again only once the given milliseconds have passed
        /// since the last call that returned true.
        /// </summary>
        public static bool CheckTime(int milliseconds)
        {
            lock (checkTimeLock)
            {
                long now = clock.ElapsedMilliseconds;
                if (lastPassedMs.HasValue && now - lastPassedMs.Value < milliseconds)
                    return false;

                lastPassedMs = now;
                return true;
            }
        }
    }
}
