/*
 * A MultiEntity subtype describing a theme font: size, bold and underline flags, and a foreground
 * colour held as a string.
 */
using System.Windows;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class ThemeFont : MultiEntity
    {
        [ProtoBuf.ProtoMember(1)]
        public double FontSize { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public bool IsBold { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public bool IsUnderlined { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public string Foreground { get; set; }
    }
}
