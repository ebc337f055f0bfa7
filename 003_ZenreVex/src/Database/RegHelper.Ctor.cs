using Common;

namespace ZenreVex.Database
{
    public partial class RegHelper
    {
        /// <summary>A player without a reg/fish marker is judged by the base stats of the registered PlayersBaseStatsRepository.</summary>
        public RegHelper()
        {
            _playersBaseStatsRepository = Workflow.Get<PlayersBaseStatsRepository>();
        }
    }
}
