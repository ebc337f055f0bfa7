/*
 * Empty class with only a parameterless constructor; it holds no state and has no behavior.
 */
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib
{
    public class UnunsedOldFiltersHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UnunsedOldFiltersHelper()
        {
        }
    }
}
