/*
 * A MultiEntity subtype carrying one colour value stored as a string.
 */
namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class ThemeColor : MultiEntity
    {
        [ProtoBuf.ProtoMember(1)]
        public string Color { get; set; }
    }
}
