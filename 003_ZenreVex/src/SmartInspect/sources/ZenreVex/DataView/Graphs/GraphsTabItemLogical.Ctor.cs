using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public partial class GraphsTabItemLogical
    {
        /// <summary>The "Graphs" pane of the player's statistics: tournament graphs by period, or the cash ones.</summary>
        public GraphsTabItemLogical(PlayersStatisticsData data, bool isTournament)
        {
            this.data = data;
            this.isTournament = isTournament;
        }
    }
}
