/*
 * Pairs a Range with a color string, stored as protobuf tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    [Serializable]
    [ProtoContract]
    public class ColorRange
    {
        [ProtoMember(1)]
        public Range Range;
        [ProtoMember(2)]
        public string Color;
    }
}
