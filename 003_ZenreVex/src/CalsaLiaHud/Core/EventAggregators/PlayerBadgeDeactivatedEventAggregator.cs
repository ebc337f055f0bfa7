/*
 * Reports a deactivated badge as a data change, passing the same event fields as activation does.
 */
using ZenreVex.Database;
using ZenreVex.Model;
using System.Windows;

namespace ZenreVex.DataView
{
    public partial class PlayerBadgeDeactivatedEventAggregator: PlayerDataEventAggregator
    {
        private void OnPlayerBadgeDeactivated(PlayersBadgeEventArgs e)
        {
            OnDataChanged(e.Player, e.BadgeId, e.GameTypeOption.GameType);
        }
    }
}
