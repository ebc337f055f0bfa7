using ZenreVex.Model;
using ZenreVex.Poker;

#nullable enable

namespace ZenreVex.DataView;

public partial class BadgeCellContentViewLogical
{
    /// <summary>
    /// Visible while the badge is active for the player in the game type; shown or hidden as it is activated or deactivated.
    /// </summary>
    public BadgeCellContentViewLogical(BadgeCellContent content, NicknameRoom player, GameTypeOption gameTypeOption, StatisticsViewContext context, StatisticsViewData statData)
    {
        _content = content;
        Context = context;
        _statData = statData;
        HorizontalAlignment = content.HorizontalAlignment;
        VerticalAlignment = content.VerticalAlignment;
        IsVisible = content.Badge != null && gameTypeOption != null && _cache.IsBadgeActive(content.Badge.Id, player, gameTypeOption.Id);

        // the badge's activation and deactivation for the player in the game type (the context's aggregators hand them on)
        if (content.Badge != null && gameTypeOption != null)
        {
            context.BadgeActivatedEventAggregator?.Subscribe(content.Badge.Id, player, gameTypeOption.GameType, this, x => x.OnBadgeActivated());
            context.BadgeDeactivatedEventAggregator?.Subscribe(content.Badge.Id, player, gameTypeOption.GameType, this, x => x.OnBadgeDeactivated());
        }
    }
}
