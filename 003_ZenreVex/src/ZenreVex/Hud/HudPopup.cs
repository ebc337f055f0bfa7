/*
 * Bundles the hand, table, profile and popup state that a HUD draw needs, and logs the per-player
 * display data of players still in the hand to an inspector session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using Gurock.SmartInspect;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Replayer;

namespace ZenreVex.Hud
{
    public class HudData
    {
        public Hand Hand;
        public TableHudManager TableHudManager;

        public bool IsInitialHandState;
        public PlayerInHand PlayerOnPrefferedSeat;
        public IntPtr TableHwnd;
        public string TableName;
        public GameTypeOption GameTypeOption;
        /// <summary>
        /// Read through GameTypeOption on each access, so it follows any reassignment of that
        /// field.
        /// </summary>
        public GameType GameType => GameTypeOption.GameType;
        public HudProfile HudProfile;
        public List<PlayerDynamicDisplayData> PlayerDynamicDisplayDatas;
        public HandSources HandSource;
        public ReplayerViewModel ReplayerViewModel;
        public PopupProxy HudPopupProxy;
        public PopupProfile MainPopupProfile;
        public Dictionary<string, List<int>> PlayersHitedFilters;

        public bool IsEditorsPreview;
        public DynamicMessagesSequence DynamicMessage;
        public Entities.ShowdownHudInfo ShowdownHudInfo;

        public void LogPlayerDynamicDisplayDatas(Session ses)
        {
            var context = new InspectorViewerContext();
            
            // When the list is null nothing is added, but the empty context is still logged below;
            // folded players are left out.
            PlayerDynamicDisplayDatas?.NotNull().Where(x => !x.IsFolded).ForEach(x => x.Log(context));
            
            ses.LogCustomContext("PlayerDynamicDisplayDatas", LogEntryType.Text, context);
        }
    }
}
