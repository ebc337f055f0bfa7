using Common;

namespace ZenreVex.Database
{
    public partial class RegHelper
    {
        /// <summary>A player without a reg/fish marker is judged by the base stats of the registered PlayersBaseStatsRepository.</summary>
        public RegHelper()
        {
            _playersBaseStatsRepository = Workflow.Get<PlayersBaseStatsRepository>();

            // a game type changed judges every player again; a player's marker changed judges that player again
            Workflow.EventAggregator.GetEvent<global::Common.CompositeEvents.SingletonChanged<ZenreVex.Model.ConfigGameTypes>>().Subscribe(_gameTypeDataRepo_ObjectModified);
            Workflow.EventAggregator.GetEvent<ColorMarkerChanged>().Subscribe(_pus_OnPublishMarkerChanged);
        }
    }
}
