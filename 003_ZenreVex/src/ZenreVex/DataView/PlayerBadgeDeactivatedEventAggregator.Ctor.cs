using Common;
using ZenreVex.Database;

namespace ZenreVex.DataView
{
    public partial class PlayerBadgeDeactivatedEventAggregator
    {
        /// <summary>Hands each badge deactivated for a player on to the views subscribed to that badge, player and game type.</summary>
        public PlayerBadgeDeactivatedEventAggregator()
        {
            Workflow.EventAggregator.GetEvent<PlayerBadgeDeactivated>().Subscribe(OnPlayerBadgeDeactivated);
        }
    }
}
