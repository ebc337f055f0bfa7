using System.Collections.Generic;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    /// <summary>
    /// A list that can stand as an item of another list in a protobuf contract (protobuf-net has no lists of lists).
    /// </summary>
    [ProtoContract]
    public class NestedList<T>
    {
        [ProtoMember(1)]
        public List<T> List = new List<T>();
    }
}
