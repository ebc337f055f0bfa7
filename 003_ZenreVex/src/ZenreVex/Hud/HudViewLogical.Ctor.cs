using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Entities;
using ZenreVex.Hud.Helpers;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Hud
{
    public partial class HudViewLogical
    {
        /// <summary>
        /// The HUD of a table for the hand: each player's stat page items that hit their display options, placed
        /// at the player's seat (turned so that the hero sits at the preferred seat), the HUD menu and the last showdown.
        /// </summary>
        public HudViewLogical(HudData hudData, HudTableArea hudArea, ISwitchProfileDialogObserver iSwitchProfileDialogObserver)
        {
            hudTableArea = hudArea;
            previousHudData = hudData;
            currentHudData = hudData;
            session = LogSessions.GetSession(hudData.Hand.TableName ?? "UnknownTableName");
            playerStatisticsDataProvider = Workflow.Get<IPlayerStatisticsDataProvider>();
            playerNotesProvider = Workflow.Get<PlayerNotesProvider>();
            DisplayDataChangedEventAggregator = new DisplayDataChangedEventAggregator();

            Hand hand = hudData.Hand;
            bool isReplayer = hudData.HandSource == HandSources.Replayer;
            Offset = hudData.PlayerOnPrefferedSeat != null
                ? hudData.PlayerOnPrefferedSeat.SeatNmb - ConfigRooms.I.GetPreferedSeat(hand.TableSize, hand.Room)
                : 0;

            statisticsViewContext = new StatisticsViewContext
            {
                IsHud = true,
                IsReplayer = isReplayer,
                IsEditorsPreview = hudData.IsEditorsPreview,
                TableHudManager = hudData.TableHudManager,
                HudProfile = hudData.HudProfile,
                PopupProfile = hudData.MainPopupProfile,
                ISwitchProfileDialogObserver = iSwitchProfileDialogObserver,
                PlayerOnPrefferedSeat = hudData.PlayerOnPrefferedSeat,
                DisplayDataEventAggregator = DisplayDataChangedEventAggregator
            };
            noteGroups = statisticsViewContext.NoteGroups;

            List<StatPageItem> statPageItems = hudData.HudProfile?.Popup?.StatPages.SelectMany(x => x.StatPageItems).ToList() ?? new List<StatPageItem>();
            foreach (PlayerInHand player in hand.Players)
            {
                if (hand.HeroPlayerByConfig != null && hand.HeroPlayerByConfig == player)
                    continue;

                StatisticsViewData statisticsViewData = CreateStatisticsViewData(player, hudData);
                foreach (StatPageItem statPageItem in statPageItems)
                {
                    if (statPageItem.DisplayOptions != null
                        && !DisplayOptionsHelper.HitsInitialOptions(hand, player, hudData.PlayerOnPrefferedSeat, statPageItem.DisplayOptions,
                            statisticsViewData.HandsCount, !statisticsViewData.IsReg, statisticsViewData.GameTypeStatData, statPageItem.ContentFilterId ?? 0))
                        continue;

                    AddStatPageItemView(statPageItem, player, hudData, statisticsViewData, statisticsViewContext);
                }
            }

            if (hudData.HudProfile != null)
            {
                var menuDeltaParams = new HudDeltaParams(hand.Room, hand.TableSize, hudData.GameType, 0, Guid.Empty, isReplayer);
                Point menuPosition = HudDeltaHelper.GetPosition(menuDeltaParams, hudArea.PrescaledClientAreaSize, hudArea.PrescaledGapX, hudArea.PrescaledGapY);
                AddLogicalChild(new HudMenuLogical(statisticsViewContext)
                {
                    GameType = hudData.GameTypeOption,
                    HudProfileId = hudData.HudProfile.Id,
                    ISwitchProfileDialogObserver = iSwitchProfileDialogObserver,
                    HudDeltaParams = menuDeltaParams,
                    TableHwnd = hudData.TableHwnd,
                    IsReplayer = isReplayer
                }.WithMargin(menuPosition.X, menuPosition.Y, 0, 0).AlignTopLeft());
            }

            if (hudData.ShowdownHudInfo != null)
                AddShowdownHud(hudData.ShowdownHudInfo, hudData, hudArea);
        }
    }
}
