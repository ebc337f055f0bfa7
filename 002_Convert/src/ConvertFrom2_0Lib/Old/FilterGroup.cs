/*
 * Filter group entry that extends MultiEntity with four protobuf properties at tags 1 to 4: a
 * filter id, an abbreviation, a color string and a weak flag. Each accessor is marked NoInlining.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class FilterGroup : MultiEntity
    {
        [ProtoMember(1)]
        public int FilterId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        [ProtoMember(2)]
        public string Abbreviation { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        [ProtoMember(3)]
        public string Color { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        [ProtoMember(4)]
        public bool IsWeak { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
