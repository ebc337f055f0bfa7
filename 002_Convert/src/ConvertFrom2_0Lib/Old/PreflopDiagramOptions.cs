/*
 * Filter container settings for a preflop diagram with one extra integer, SizeId.
 */
namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class PreflopDiagramOptions : FilterContainer
    {
        [ProtoBuf.ProtoMember(1)]
        public int SizeId;
    }
}
