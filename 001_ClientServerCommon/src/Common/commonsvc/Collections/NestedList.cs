using System.Collections.Generic;
using ProtoBuf;

namespace Common
{
    /// <summary>A list held as a member, so that lists of lists can be serialized (protobuf has no nested repeated fields).</summary>
    [ProtoContract]
    public class NestedList<T>
    {
        [ProtoMember(1)]
        public List<T> List = new List<T>();
    }
}
