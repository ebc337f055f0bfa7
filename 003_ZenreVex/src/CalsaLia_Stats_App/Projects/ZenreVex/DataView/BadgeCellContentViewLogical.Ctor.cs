using ZenreVex.Model;
using ZenreVex.Poker;

#nullable enable

namespace ZenreVex.DataView;

public partial class BadgeCellContentViewLogical
{
    /// <summary>
    /// Visible while the badge is active for the player in the game type.
    /// </summary>
    public BadgeCellContentViewLogical(BadgeCellContent content, NicknameRoom player, GameTypeOption gameTypeOption, StatisticsViewContext context, StatisticsViewData statData)
    {
        _content = content;
        Context = context;
        _statData = statData;
        HorizontalAlignment = content.HorizontalAlignment;
        VerticalAlignment = content.VerticalAlignment;
        IsVisible = content.Badge != null && gameTypeOption != null && _cache.IsBadgeActive(content.Badge.Id, player, gameTypeOption.Id);
    }
}
