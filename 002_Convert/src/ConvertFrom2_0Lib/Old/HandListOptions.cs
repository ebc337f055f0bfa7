/*
 * Subclass of FilterContainer that adds only an empty constructor and inherits the filter id.
 */
using ProtoBuf;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class HandListOptions : FilterContainer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandListOptions()
        {
        }
    }
}
