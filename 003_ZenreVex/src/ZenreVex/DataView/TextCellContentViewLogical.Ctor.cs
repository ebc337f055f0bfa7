using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class TextCellContentViewLogical
    {
        public TextCellContentViewLogical(TextCellContent textCellContent, StatisticsViewData data, StatisticsViewContext context)
        {
            _textCellContent = textCellContent;
            Data = data;
            Context = context;
            Opacity = 1;

            Text = textCellContent.Text;
            FontOptions = (textCellContent.FontOptions ?? FontOptions.Default).Clone();
            HorizontalAlignment = textCellContent.HorizontalAlignment;
            VerticalAlignment = textCellContent.VerticalAlignment;

            if (textCellContent.ColorRanges != null && textCellContent.ColorRanges.Count > 0 && data?.StatData != null)
                FontOptions.Foreground = ColorRangesHelper.GetColor(textCellContent.ColorRanges, data.StatData.StatValueDouble()) ?? FontOptions.Foreground;
        }
    }
}
