/*
 * Exposes an empty Initialize that NoInlining keeps from being inlined.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.DataModel
{
    public class DataModelModule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        { }
    }
}
