/*
 * Protobuf-tagged holder of one filter id at tag 1; HandListOptions derives from it without adding
 * members.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class FilterContainer
    {
        [ProtoMember(1)]
        public int FilterId;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FilterContainer()
        {
        }
    }
}
