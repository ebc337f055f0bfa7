/*
 * Plain text cell content whose font options make it font-receiving for TableCell.
 */
namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class TextCellContent : ProtoObject, IHasFontOptions
    {
        [ProtoBuf.ProtoMember(1)]
        public string Text;
        [ProtoBuf.ProtoMember(2)]
        public FontOptions FontOptions { get; set; }
    }
}
