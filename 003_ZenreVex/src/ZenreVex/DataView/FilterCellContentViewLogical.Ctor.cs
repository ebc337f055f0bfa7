using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class FilterCellContentViewLogical
    {
        /// <summary>
        /// The stat of a filter cell; the cell's place in the table (column, row and spans) is kept for the note marker.
        /// </summary>
        public FilterCellContentViewLogical(StatCellContent statCellContent, StatisticsViewData data, StatisticsViewContext context, int column, int row, int columnSpan, int rowSpan)
        {
            _widthPadding = column;
            _horizontalPadding = row;
            _widthBorder = columnSpan;
            _horizontalBorder = rowSpan;
            _filter = statCellContent.EntityId.GetEntity<Filter>();

            Update(statCellContent, data, context);

            // the filter's data changed for the player in the game type
            if (data.GameTypeOption != null)
                context.FilterStatDataEventAggregator?.Subscribe(statCellContent.EntityId, data.Player, data.GameTypeOption.GameType, this, x => x.OnFilterDataChanged());
        }
    }
}
