/*
 * One Table cell: grid position and spans, background, border and font styling, theme ids and
 * optional ProtoObject content. Its helpers inspect Content to judge emptiness and to read font
 * options from content implementing IHasFontOptions.
 */
using System;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class TableCell
    {
        [ProtoBuf.ProtoMember(1)]
        public int Row;
        [ProtoBuf.ProtoMember(2)]
        public int Column;
        [ProtoBuf.ProtoMember(3)]
        public int RowSpan;
        [ProtoBuf.ProtoMember(4)]
        public int ColumnSpan;
        [ProtoBuf.ProtoMember(5)]
        public String Backrgound;
        [ProtoBuf.ProtoMember(6)]
        public double[] BorderThickness;
        [ProtoBuf.ProtoMember(7)]
        public string BorderBrush;
        [ProtoBuf.ProtoMember(8)]
        public FontOptions FontOptions;
        [ProtoBuf.ProtoMember(9)]
        public ProtoObject Content;
        [ProtoBuf.ProtoMember(10)]
        public int ThemeFontId = ThemeComponentIds.NotSpecified;
        [ProtoBuf.ProtoMember(11)]
        public int ThemeBackgroundId = ThemeComponentIds.NotSpecified;
        [ProtoBuf.ProtoMember(12)]
        public int ThemeBorderBrushId = ThemeComponentIds.NotSpecified;
        [ProtoBuf.ProtoMember(13)]
        public int OnHoverContentId;
        [ProtoBuf.ProtoMember(14)]
        public DisplayOptions DisplayOptions;

        /// <summary>
        /// A cell at column 2, row 1 with both spans 1 and null content formats as "2,1,1,1,".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1},{2},{3},{4}", this.Column, this.Row, this.ColumnSpan, this.RowSpan, this.Content);
        }


        /// <summary>
        /// Null content, or text content whose Text is null, empty or whitespace, counts as empty;
        /// every other content type counts as filled.
        /// </summary>
        public bool IsEmpty()
        {
            if (this.Content == null)
                return true;

            return this.Content is TextCellContent && string.IsNullOrWhiteSpace((this.Content as TextCellContent).Text);
        }


        public bool IsContentReceivesFont()
        {
            return this.Content is IHasFontOptions;
        }

        /// <summary>
        /// Returns null for null content and for content without IHasFontOptions; otherwise the
        /// content's own FontOptions, which may itself be null.
        /// </summary>
        public FontOptions GetContentsFontOptions()
        {
            if (this.Content is IHasFontOptions)
                return (this.Content as IHasFontOptions).FontOptions;

            return null;
        }
    }
}
