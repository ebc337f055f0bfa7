using System;
using System.Collections.Generic;

namespace Common.FileLocker
{
    /// <summary>
    /// One lock per file path, so that threads saving and loading the same file don't interleave.
    /// </summary>
    public static class FileLocker
    {
        private static readonly Dictionary<string, object> Locks = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public static object GetLock(string path)
        {
            lock (Locks)
            {
                if (!Locks.TryGetValue(path, out object fileLock))
                    Locks[path] = fileLock = new object();
                return fileLock;
            }
        }

        public static T Locked<T>(string path, Func<T> action)
        {
            lock (GetLock(path))
                return action();
        }

        public static void Locked(string path, Action action)
        {
            lock (GetLock(path))
                action();
        }
    }
}
