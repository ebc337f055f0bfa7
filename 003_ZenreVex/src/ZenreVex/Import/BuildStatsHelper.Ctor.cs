using Common;
using ZenreVex.Database;

namespace ZenreVex.Import
{
    public partial class BuildStatsHelper
    {
        /// <param name="psdCache">the players' statistics the hands are built into</param>
        /// <param name="unbuiltHandsProvider">the hands of the database not built yet</param>
        public BuildStatsHelper(PsdCache psdCache, IUnbuiltHandsProvider unbuiltHandsProvider)
        {
            PsdCache = psdCache;
            _unbuiltHandsProvider = unbuiltHandsProvider;
            _buildStatsDataHelper = new BuildStatsDataHelper();
            _preparedFiltersRepository = Workflow.Get<PreparedFiltersRepository>();
            _playersBaseStatsRepository = Workflow.Get<PlayersBaseStatsRepository>();
            _tournamentInfoRepository = Workflow.Get<TournamentInfoRepository>();
        }
    }
}
