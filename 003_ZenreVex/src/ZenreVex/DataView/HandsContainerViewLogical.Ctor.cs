using System.Windows;

using ZenreVex.Common;
using ZenreVex.Model;

#nullable enable

namespace ZenreVex.DataView;

public partial class HandsContainerViewLogical
{
    /// <summary>
    /// The hands of the container's filter (from its preflop diagram for a preflop filter, else from its postflop
    /// diagram), within the given size.
    /// </summary>
    public HandsContainerViewLogical(HandsContainer container, StatisticsViewData data, StatisticsViewContext context, Size maxSize)
    {
        _filter = container.FilterId.GetEntity<Filter>();
        _statData = data.StatData != null || data.GameTypeStatData == null
            ? data
            : data.Clone().WithStatData(data.GameTypeStatData.GetStatData(container.FilterId));
        _ctx = context;
        _maxSize = maxSize;
        _didPreflopFold = _filter != null && _filter.IsPreflopFilter();

        // the filter's data changed for the player in the game type
        if (data.GameTypeOption != null)
            context.FilterStatDataEventAggregator?.Subscribe(container.FilterId, data.Player, data.GameTypeOption.GameType, this, x => x.OnFilterStatDataChanged());
    }
}
