/*
 * A stat page item holding its own list of stat pages, so pages nest inside other pages' items,
 * plus orientation, an identifying Guid and either the default or a custom background.
 */
using System;
using System.Collections.Generic;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    [Serializable]
    public class Popup : StatPageItem
    {
        [ProtoBuf.ProtoMember(1)]
        public List<StatPage> StatPages { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public bool IsVertical { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public Guid Guid { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public bool IsBackgroundDefault;
        [ProtoBuf.ProtoMember(5)]
        public string CustomBackground { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public bool IsSmallerTabsSize;
    }
}
