/*
 * Grid placement given as row, row span, column and column span, under protobuf tags 1 to 4.
 */
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class ElementInGridData
    {
        [ProtoMember(1)]
        public int Row;
        [ProtoMember(2)]
        public int RowSpan;
        [ProtoMember(3)]
        public int Column;
        [ProtoMember(4)]
        public int ColumnSpan;
    }
}
