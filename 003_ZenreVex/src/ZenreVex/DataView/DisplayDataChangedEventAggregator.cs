/*
 * Wraps the generic player data aggregator so display-data subscribers and publishers always use
 * the CurrentDisplayStats view type with a null game type, keyed by player; Publish takes the
 * player from the data itself.
 */
using System;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class DisplayDataChangedEventAggregator : PlayerDataEventAggregator<PlayerDynamicDisplayData>
    {
        public void Subscribe(NicknameRoom player, Action<PlayerDynamicDisplayData> action)
        {
            Subscribe((int)DataViewTypeEnum.CurrentDisplayStats, player, null, action);
        }

        public void Publish(PlayerDynamicDisplayData playerDynamicDisplayData)
        {
            OnDataChanged(playerDynamicDisplayData.Player, (int)DataViewTypeEnum.CurrentDisplayStats, null, playerDynamicDisplayData);
        }
    }
}
