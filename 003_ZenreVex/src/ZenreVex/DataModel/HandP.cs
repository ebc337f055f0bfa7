/*
 * An empty class that holds no data and has only a public parameterless constructor.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.DataModel
{
    public class HandP
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandP()
        {
        }
    }
}
