/*
 * One stat page: title, header button position, a RowCount by ColumnCount grid and the items
 * placed on it, which may be popups holding further pages.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class StatPage : MultiEntity
    {
        [ProtoBuf.ProtoMember(1)]
        public String Title { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public Point HeaderButtonXY { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public List<StatPageItem> StatPageItems { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public int RowCount;
        [ProtoBuf.ProtoMember(5)]
        public int ColumnCount;
    }
}
