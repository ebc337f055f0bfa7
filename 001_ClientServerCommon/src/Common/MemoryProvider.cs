using System;
using System.Diagnostics;

namespace Common
{
    /// <summary>The machine's available memory and the process's used memory, in MB.</summary>
    public class MemoryProvider
    {
        private const float Mb = 1024f * 1024f;

        public float GetAvailableMemoryMb()
        {
            GCMemoryInfo info = GC.GetGCMemoryInfo();
            long available = info.TotalAvailableMemoryBytes - info.MemoryLoadBytes;
            return Math.Max(0, available) / Mb;
        }

        public float GetUsedMemory()
        {
            using (Process process = Process.GetCurrentProcess())
                return process.PrivateMemorySize64 / Mb;
        }
    }
}
