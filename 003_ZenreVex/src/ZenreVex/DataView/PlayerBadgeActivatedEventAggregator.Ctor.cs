using Common;
using ZenreVex.Database;

namespace ZenreVex.DataView
{
    public partial class PlayerBadgeActivatedEventAggregator
    {
        /// <summary>Hands each badge activated for a player on to the views subscribed to that badge, player and game type.</summary>
        public PlayerBadgeActivatedEventAggregator()
        {
            Workflow.EventAggregator.GetEvent<PlayerBadgeActivated>().Subscribe(OnPlayerBadgeActivated);
        }
    }
}
