/*
 * Table-cell content bound to a filter by FilterId, carrying colour ranges, two flags about
 * vs-hero stats and font options; implementing IHasFontOptions through the FontOptions property
 * lets TableCell read and report its font.
 */
using System.Collections.Generic;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class FilterCell : ProtoObject, IHasFontOptions
    {
        [ProtoBuf.ProtoMember(1)]
        public int FilterId;
        [ProtoBuf.ProtoMember(2)]
        public List<ColorRange> ColorRanges;
        [ProtoBuf.ProtoMember(3)]
        public int ColorRangesDependancyId;
        [ProtoBuf.ProtoMember(4)]
        public bool DoNotShowVsHeroStatInScopes;
        [ProtoBuf.ProtoMember(5)]
        public bool DoNotSubstituteByVsHeroStat;
        [ProtoBuf.ProtoMember(6)]
        public FontOptions FontOptions { get; set; }
    }
}
