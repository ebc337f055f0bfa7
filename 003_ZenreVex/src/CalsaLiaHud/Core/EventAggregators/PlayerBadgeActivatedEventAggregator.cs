/*
 * Reports an activated badge as a data change keyed by player, badge id and game type.
 */
using ZenreVex.Database;
using ZenreVex.Model;
using System.Windows;

namespace ZenreVex.DataView
{
    public partial class PlayerBadgeActivatedEventAggregator: PlayerDataEventAggregator
    {
        private void OnPlayerBadgeActivated(PlayersBadgeEventArgs e)
        {
            OnDataChanged(e.Player, e.BadgeId, e.GameTypeOption.GameType);
        }
    }
}
