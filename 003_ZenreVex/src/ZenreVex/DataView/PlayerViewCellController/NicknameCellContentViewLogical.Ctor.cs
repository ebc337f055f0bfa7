using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class NicknameCellContentViewLogical
    {
        /// <summary>
        /// The player's nickname, cut to the cell's maximum length when it has one.
        /// </summary>
        public NicknameCellContentViewLogical(NicknameCellContent content, StatisticsViewData data, StatisticsViewContext context)
        {
            _content = content;
            _data = data;
            _context = context;

            var nickname = data?.Nickname ?? string.Empty;
            if (content.MaxLength.HasValue && content.MaxLength.Value > 0 && nickname.Length > content.MaxLength.Value)
                nickname = nickname.Substring(0, content.MaxLength.Value);

            Text = nickname;
            FontOptions = (content.FontOptions ?? FontOptions.Default).Clone();
            HorizontalAlignment = content.HorizontalAlignment;
            VerticalAlignment = content.VerticalAlignment;
        }
    }
}
