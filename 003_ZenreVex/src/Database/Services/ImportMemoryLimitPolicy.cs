/*
 * Decides whether an import has passed its memory limit, given available and used memory in
 * megabytes. A non-64-bit OS or process is always over the limit. Otherwise the checks are an
 * absolute cap, then tiers where less free memory tolerates less used memory, then a 200 MB floor
 * of free memory.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.Database.Services
{
    public partial class ImportMemoryLimitPolicy : global::Common.IMemoryLimitReachedPolicy
    {
        private readonly float maxUsedMemoryMb;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsOutOfMemoryLimit(float availableMemoryMb, float usedMemoryMb)
        {
            // Both must be 64-bit to continue; a 32-bit process on a 64-bit OS also returns true.
            if (!MachineInfo.Current.IsUsing64BitOS || !Environment.Is64BitProcess)
                return true;

            if (usedMemoryMb > maxUsedMemoryMb)
                return true;
            // Example: with 800 available and 3200 used, this tier fails (800 ≥ 500) and the next
            // one matches (800 < 1000, 3200 > 3000), so the result is true. With 2500 used, every
            // tier fails, so the result is false unless maxUsedMemoryMb is below 2500.
            if (availableMemoryMb < 500 && usedMemoryMb > 1500)
                return true;
            if (availableMemoryMb < 1000 && usedMemoryMb > 3000)
                return true;
            if (availableMemoryMb < 2000 && usedMemoryMb > 5000)
                return true;
            if (availableMemoryMb < 3000 && usedMemoryMb > 6000)
                return true;
            if (availableMemoryMb < 4000 && usedMemoryMb > 7000)
                return true;
            if (availableMemoryMb < 200)
                return true;
            return false;
        }
    }
}
