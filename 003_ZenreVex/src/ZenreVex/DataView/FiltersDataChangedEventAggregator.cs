/*
 * Relays a statistics change as one data-changed notification per changed filter id, for that
 * player and game type.
 */
namespace ZenreVex.DataView
{
    public partial class FiltersDataChangedEventAggregator : PlayerDataEventAggregator
    {
        private void OnPlayerStatisticDataChanged(PsdChangedEventArgs e)
        {
            e.ChangedFiltersIds.ForEach(x => OnDataChanged(e.Player, (int)(DataViewTypeEnum)x, e.GameType));
        }
    }
}
