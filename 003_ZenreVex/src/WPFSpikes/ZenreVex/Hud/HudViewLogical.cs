/*
 * Keeps the HUD overlay for one poker table as a grid of child views: stat page item views
 * positioned per player seat, plus showdown board and seat views. Update takes each new HudData
 * snapshot and compares every player's dynamic display data with the previous snapshot. It then
 * removes, keeps or re-adds that player's stat page items, and publishes each change through
 * DisplayDataChangedEventAggregator. HandleShowdownHudInfoChanged adds showdown views, and
 * OnTableSizeChanged recomputes child margins from their stored delta parameters. Each method that
 * changes Children sets RequiresUpdate. Update reads the old currentHudData without a null check,
 * so currentHudData must already hold data before Update is first called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Entities;
using ZenreVex.Hud.Controls;
using ZenreVex.Hud.Entities;
using ZenreVex.Hud.Helpers;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public partial class HudViewLogical : GridLogical
    {
        private IPlayerStatisticsDataProvider playerStatisticsDataProvider;
        private PlayerNotesProvider playerNotesProvider;
        public DisplayDataChangedEventAggregator DisplayDataChangedEventAggregator;
        /// <summary>
        /// Seat offset passed to SeatNmbHelper.Offset when a stat page item is placed; it shifts
        /// each player's seat number before the screen position is looked up.
        /// </summary>
        public int Offset;

        private List<NoteGroup> noteGroups;
        private StatisticsViewContext statisticsViewContext;
        /// <summary>
        /// Previous snapshot, used only by Update to detect which players' dynamic display data
        /// changed.
        /// </summary>
        private HudData previousHudData;
        /// <summary>
        /// Latest snapshot; OnDynamicDisplayDataChanged, HandleShowdownHudInfoChanged and
        /// LogVisibleStatPageItems read the hand and profile from here.
        /// </summary>
        private HudData currentHudData;
        private readonly HudTableArea hudTableArea;
        private SessionAdvanced session;

        public static async Task<HudViewLogical> InitAsync(HudData hudData, HudTableArea hudArea,
            ISwitchProfileDialogObserver iSwitchProfileDialogObserver)
        {
            // The constructor runs inside a task started by Task.Factory.StartNew, which uses the
            // current task scheduler; awaiting the task yields the built instance.
            return await Task.Factory.StartNew(
                () => new HudViewLogical(hudData, hudArea, iSwitchProfileDialogObserver));
        }

        public void Update(HudData hudData)
        {
            // Paired with LeaveMethod below; because the catch block swallows exceptions,
            // LeaveMethod is still reached when processing fails.
            session.EnterMethod("HudViewLogical.Update");
            try
            {
                // The snapshots are shifted before the loop, so previousHudData is the data from
                // the prior call and the comparison below sees the old state.
                previousHudData = currentHudData;
                currentHudData = hudData;
                hudData.LogPlayerDynamicDisplayDatas(session);

                foreach (PlayerDynamicDisplayData displayData in hudData.PlayerDynamicDisplayDatas)
                {
                    // If the previous snapshot was in the initial hand state, or it has no display
                    // data list, no match is found and every player is treated as changed.
                    PlayerDynamicDisplayData playerDynamicDisplayData =
                        !previousHudData.IsInitialHandState
                            ? previousHudData.PlayerDynamicDisplayDatas?.FirstOrDefault(x => Equals(x.Player, displayData.Player))
                            : null;

                    // When restrictions are applied, changes are neither handled nor published,
                    // but the fold hiding below still runs.
                    if (!statisticsViewContext.IsRestrictionsApplied)
                    {
                        // A player with no previous entry, or whose data differs from it, triggers
                        // removal and addition of items and a publish; equal data skips both.
                        if (playerDynamicDisplayData == null ||
                            !displayData.Equals(playerDynamicDisplayData))
                        {
                            OnDynamicDisplayDataChanged(displayData);
                            DisplayDataChangedEventAggregator.Publish(displayData);
                        }
                    }

                    // && binds tighter than ||, so this reads (folded and HideHudIfFolded) or
                    // (hero folded and HideHudIfHeroFolded and not in replayer).
                    if (displayData.IsFolded && ConfigHudGeneral.I.HideHudIfFolded
                        || displayData.IsHeroFolded && ConfigHudGeneral.I.HideHudIfHeroFolded && !statisticsViewContext.IsReplayer)
                    {
                        // The matches are copied to a list first, because items are removed from
                        // Children inside the loop.
                        List<StatPageItemViewLogical> list = Children.OfType<StatPageItemViewLogical>()
                            .Where(x => x.Player.Equals(displayData.Player)).ToList();

                        foreach (StatPageItemViewLogical pageItemViewLogical in list)
                        {
                            // A stats table that still has cells to show after the fold is kept
                            // and told about the fold; every other item for the folded player is
                            // removed.
                            if (pageItemViewLogical.FirstChild is StatsTableViewLogical)
                            {
                                var ca =
                                    pageItemViewLogical.FirstChild.Cast<StatsTableViewLogical>();
                                if (ca.HasCellsToShowAfterFold())
                                {
                                    ca.OnPlayerFolded();
                                    continue;
                                }
                            }

                            Children.Remove(pageItemViewLogical);
                        }

                        // Set whenever items were found, even if all were kept as stats tables,
                        // because those tables were changed by OnPlayerFolded.
                        if (list.Count > 0)
                        {
                            RequiresUpdate = true;
                        }
                    }

                    // In the replayer, a player shown as not folded gets back any items that fold
                    // hiding removed, and stats tables get their removed cells restored.
                    if (statisticsViewContext.IsReplayer && !displayData.IsFolded && ConfigHudGeneral.I.HideHudIfFolded)
                    {
                        StatisticsViewData statisticsViewData = CreateStatisticsViewData(hudData.Hand.GetPlayer(displayData.Player.Nickname), hudData);
                        foreach (StatPageItem statPageItem in hudData.HudProfile.Popup.StatPages.SelectMany(x => x.StatPageItems).ToList())
                        {
                            // Items with null DisplayOptions always go on. Otherwise an item that
                            // hits HitsOnHandStart while the hand is in its initial state goes on.
                            // Any other item is skipped if the hand is in its initial state, or if
                            // it misses the initial or dynamic options.
                            if (statPageItem.DisplayOptions != null
                                && !(hudData.Hand.IsInInitialState
                                     && DisplayOptionsHelper.HitsOnHandStart(hudData.Hand,
                                         statisticsViewData.PlayerInHand,
                                         hudData.PlayerOnPrefferedSeat,
                                         statPageItem.DisplayOptions,
                                         statisticsViewData.HandsCount,
                                         !statisticsViewData.IsReg,
                                         statisticsViewData.GameTypeStatData,
                                         statPageItem.ContentFilterId ?? 0)))
                            {
                                if (hudData.Hand.IsInInitialState
                                    || !DisplayOptionsHelper.HitsInitialOptions(hudData.Hand,
                                        statisticsViewData.PlayerInHand,
                                        hudData.PlayerOnPrefferedSeat,
                                        statPageItem.DisplayOptions,
                                        statisticsViewData.HandsCount,
                                        !statisticsViewData.IsReg,
                                        statisticsViewData.GameTypeStatData,
                                        statPageItem.ContentFilterId ?? 0)
                                    || !DisplayOptionsHelper.HitsDynamicOptions(statPageItem.DisplayOptions,
                                        hudData.PlayerDynamicDisplayDatas.FirstOrDefault(x => x.Player.Nickname == displayData.Player.Nickname)))
                                {
                                    continue;
                                }
                            }

                            // Existing views are matched by the same StatPageItem reference and
                            // the same player.
                            StatPageItemViewLogical roiLogical =
                                Children.OfType<StatPageItemViewLogical>()
                                    .FirstOrDefault(x => x.StatPageItem == statPageItem && Equals(x.Player, displayData.Player));

                            if (roiLogical == null)
                            {
                                // No view exists yet for this item and player, so one is created
                                // at its seat position and the loop moves to the next item.
                                AddStatPageItemView(statPageItem, statisticsViewData.PlayerInHand, hudData, statisticsViewData, statisticsViewContext);
                                RequiresUpdate = true;
                                continue;
                            }

                            if (roiLogical.FirstChild is StatsTableViewLogical)
                            {
                                var statsTableLogical = (StatsTableViewLogical)roiLogical.FirstChild;
                                // Only tables that lost cells to an earlier fold are rolled back;
                                // other existing views stay as they are.
                                if (statsTableLogical.HasRemovedCellsDueToPlayerFold)
                                {
                                    statsTableLogical.OnPlayerFoldRollback(displayData);
                                }
                            }
                        }
                    }
                }

                LogVisibleStatPageItems();
            }
            catch (Exception exception)
            {
                LogSessions.Hud.LogExceptionUnique("in HudViewLogical.Update", exception);
            }
            session.LeaveMethod("HudViewLogical.Update");
        }

        /// <summary>
        /// Builds the per-player data a stat page item view needs: statistics looked up by nickname
        /// and room, the hand count and game type data for the current game type option, notes, and
        /// the player's dynamic display data matched by nickname.
        /// </summary>
        private StatisticsViewData CreateStatisticsViewData(PlayerInHand playerInHand, HudData hudData)
        {
            // Statistics and notes are keyed by nickname plus room, so the same nickname in two
            // rooms resolves to different records.
            var nickRoom = playerInHand.Nickname.ToNicknameRoom(hudData.Hand.Room);
            PlayersStatisticsData psd = playerStatisticsDataProvider.GetPsd(nickRoom);

            return new StatisticsViewData
            {
                Psd = psd,
                HandsCount = psd.GetHandsCount(hudData.GameTypeOption.Id),
                GameTypeStatData = psd.GetGameTypeDataFull(hudData.GameTypeOption.Id),
                CurrentHand = hudData.Hand,
                GameTypeOption = hudData.GameTypeOption,
                NoteGroups = noteGroups,
                PlayerNotes = playerNotesProvider.GetNotes(nickRoom),
                FilterIdsWithNotes = playerNotesProvider.GetNotes(nickRoom).GetFilterIdsWithNotes(),
                PlayerInHand = playerInHand,
                PlayerDynamicDisplayData = hudData.PlayerDynamicDisplayDatas?.FirstOrDefault(x => x.Player.Nickname == playerInHand.Nickname)
            };
        }

        /// <summary>
        /// Places a new stat page item view. The player's seat is shifted by Offset, and the
        /// shifted seat, room, table size, game type and the item's IdInPage go into
        /// HudDeltaParams. HudDeltaHelper turns these into a point inside the prescaled client
        /// area, which becomes the view's top-left margin, and that point is returned.
        /// </summary>
        private Point AddStatPageItemView(StatPageItem statpageItem, PlayerInHand poilog, HudData hudData,
            StatisticsViewData statisticsViewData, StatisticsViewContext context)
        {
            int seatNmb = SeatNmbHelper.Offset(poilog.SeatNmb, hudData.Hand.TableSize, Offset);

            // The delta parameters are stored in the view so that OnTableSizeChanged can recompute
            // its position later without the hand data.
            var deltaParams = new HudDeltaParams(hudData.Hand.Room, hudData.Hand.TableSize, hudData.GameType, seatNmb,
                statpageItem.IdInPage, statisticsViewContext.IsReplayer, false);

            Point position = HudDeltaHelper.GetPosition(deltaParams, hudTableArea.PrescaledClientAreaSize,
                hudTableArea.PrescaledGapX, hudTableArea.PrescaledGapY);

            AddLogicalChild(
                new StatPageItemViewLogical(statpageItem, statisticsViewData, context, deltaParams)
                    .WithMargin(position.X, position.Y, 0, 0)
                    .AlignTopLeft());
            return position;
        }

        /// <summary>
        /// Adds showdown views: one board view when a board exists, then one view per seat in
        /// info.SeatInfos. Each is placed through HudDeltaHelper like the stat items.
        /// </summary>
        private void AddShowdownHud(ShowdownHudInfo info, HudData hudData, HudTableArea hudArea)
        {
            // An empty or missing seat list adds nothing, not even the board.
            if (info.SeatInfos == null || info.SeatInfos.Count == 0)
            {
                return;
            }

            if (!ConfigHudGeneral.I.ShowLastShowdown)
            {
                return;
            }

            if (info.Board != null)
            {
                // The board is not tied to a seat, so it uses seat 0 and Guid.Empty in place of a
                // page item id.
                var deltaParams = new HudDeltaParams(hudData.Hand.Room, hudData.Hand.TableSize, hudData.GameType, 0, Guid.Empty, false, true);
                Point showdownBoardPoint = HudDeltaHelper.GetPosition(deltaParams, hudArea.PrescaledClientAreaSize,
                    hudTableArea.PrescaledGapX, hudTableArea.PrescaledGapY);

                AddLogicalChild(
                    new ShowdownHudBoardViewLogical(info.Board, statisticsViewContext, deltaParams)
                        .WithMargin(showdownBoardPoint.X, showdownBoardPoint.Y, 0, 0)
                        .AlignTopLeft());  
            }

            foreach (ShowdownSeatHudInfo seatInfo in info.SeatInfos)
            {
                // The seat shift is the configured hero's seat minus the room's preferred seat for
                // this table size. For example, hero in seat 5 with preferred seat 2 gives 3. With
                // no configured hero the shift is 0.
                int preferedSeat = info.Hand.HeroPlayerByConfig != null
                    ? info.Hand.HeroPlayerByConfig.SeatNmb -
                      ConfigRooms.I.GetPreferedSeat(hudData.Hand.TableSize, hudData.Hand.Room)
                    : 0;
       
                var deltaParams = new HudDeltaParams(hudData.Hand.Room, hudData.Hand.TableSize, hudData.GameType,
                    SeatNmbHelper.Offset(seatInfo.SeatNmb, info.Hand.TableSize, preferedSeat), Guid.Empty, false, true);
                Point position = HudDeltaHelper.GetPosition(deltaParams, hudArea.PrescaledClientAreaSize,
                    hudTableArea.PrescaledGapX, hudTableArea.PrescaledGapY);

                AddLogicalChild(
                    new ShowdownHudSeatViewLogical(seatInfo.SeatNmb, statisticsViewContext, deltaParams, seatInfo)
                        .WithMargin(position.X, position.Y, 0, 0)
                        .AlignTopLeft());
         
            }
        }

        /// <summary>
        /// Entry point for new showdown info. A null info throws, the config switch is checked, and
        /// views are built from currentHudData and the table area held by this instance.
        /// </summary>
        public void HandleShowdownHudInfoChanged(ShowdownHudInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            if (!ConfigHudGeneral.I.ShowLastShowdown)
            {
                return;
            }

            // Views are added to Children here; nothing in this method removes views added by
            // earlier calls.
            AddShowdownHud(info, currentHudData, hudTableArea);

            RequiresUpdate = true;
        }

        /// <summary>
        /// Updates one player's items after their dynamic display data changed. First it removes
        /// items whose display options no longer hit the new data. Then, unless the player is the
        /// configured hero, it adds profile items that ShouldAddStatPageItem accepts.
        /// </summary>
        public void OnDynamicDisplayDataChanged(PlayerDynamicDisplayData displayData)
        {
            // Items with null DisplayOptions never fail this test, so they are never removed here.
            List<FrameworkElementLogical> statPageItemViewLogicals =
                Children.OfType<StatPageItemViewLogical>()
                    .Where(x => Equals(x.Player, displayData.Player) &&
                                x.StatPageItem.DisplayOptions != null &&
                                !DisplayOptionsHelper.HitsDynamicOptions(x.StatPageItem.DisplayOptions, displayData))
                    .Cast<FrameworkElementLogical>()
                    .ToList();

            statPageItemViewLogicals.ForEach(p =>
            {
                Children.Remove(p);
                // The flag is set after removal so the removed view knows it is no longer in the
                // visual tree.
                p.IsRemovedFromVisualTree = true;
            });

            if (statPageItemViewLogicals.Count > 0)
            {
                RequiresUpdate = true;
            }

            PlayerInHand playerInHand = currentHudData.Hand.GetPlayer(displayData.Player.Nickname);

            if (currentHudData.Hand.HeroPlayerByConfig != null)
            {
                // The hero only loses items here and never gains new ones from dynamic changes.
                if (currentHudData.Hand.HeroPlayerByConfig == playerInHand)
                {
                    return;
                }
            }

            PlayersStatisticsData psd = playerStatisticsDataProvider.GetPsd(displayData.Player);
            // With no statistics record, the hand count falls back to 0 and the game type data to
            // null before the options are tested.
            int handsCount = psd?.GetHandsCount(currentHudData.GameTypeOption.Id) ?? 0;
            GameTypeStatData gameTypeStatData = psd?.GetGameTypeDataFull(currentHudData.GameTypeOption.Id);

            // The filter runs lazily while the loop adds views, and ShouldAddStatPageItem checks
            // Children for duplicates. So a view added for one item is seen when a later item with
            // the same IdInPage is tested.
            foreach (
                StatPageItem statPageItem in
                currentHudData.HudProfile.Popup.StatPages.SelectMany(x => x.StatPageItems)
                    .Where(x => ShouldAddStatPageItem(x, displayData, playerInHand, handsCount, gameTypeStatData)))
            {
                AddStatPageItemView(statPageItem, playerInHand, currentHudData, CreateStatisticsViewData(playerInHand, currentHudData), statisticsViewContext);
                RequiresUpdate = true;
            }
        }

        /// <summary>
        /// Decides whether a profile item should be added for a player after a dynamic change.
        /// Options are only tested when the item can miss at hand start but hit on action, or, in
        /// the replayer, when it hides on fold or the HUD hides folded players and this player is
        /// not folded.
        /// </summary>
        private bool ShouldAddStatPageItem(StatPageItem statPageItem, PlayerDynamicDisplayData displayData,
            PlayerInHand playerInHand, int handsCount, GameTypeStatData gameTypeStatData)
        {
            DisplayOptions displayOptions = statPageItem.DisplayOptions;
            bool hitsOptions = false;

            if (displayOptions != null
                && (displayOptions.CanMissOnStartButHitOnAction()
                    || statisticsViewContext.IsReplayer
                    && (displayOptions.HideWhenPlayerFolded
                        || ConfigHudGeneral.I.HideHudIfFolded && !displayData.IsFolded)))
            {
                // Both tests must pass: the dynamic options against the new display data, and the
                // initial options against the current hand.
                hitsOptions = DisplayOptionsHelper.HitsDynamicOptions(displayOptions, displayData)
                              && DisplayOptionsHelper.HitsInitialOptions(currentHudData.Hand,
                                  playerInHand,
                                  currentHudData.PlayerOnPrefferedSeat,
                                  displayOptions,
                                  handsCount,
                                  !playerInHand.IsReg,
                                  gameTypeStatData,
                                  statPageItem.ContentFilterId ?? 0);
            }

            if (!hitsOptions)
            {
                // Without a hit, only one case goes on: in the replayer, with HideHudIfFolded on,
                // for an item with no options and a player who is not folded. For example, an item
                // with options outside the replayer whose options were not tested always returns
                // false.
                if (!statisticsViewContext.IsReplayer
                    || displayOptions != null
                    || !ConfigHudGeneral.I.HideHudIfFolded
                    || displayData.IsFolded)
                {
                    return false;
                }
            }

            // Even an accepted item is refused if this player already has a view with the same
            // IdInPage.
            return !Children.OfType<StatPageItemViewLogical>()
                .Any(x => x.StatPageItem.IdInPage == statPageItem.IdInPage &&
                          x.Player.Equals(displayData.Player));
        }

        /// <summary>
        /// Searches every child of every stat page item view, not only the first child, and returns
        /// null when no view wraps this table.
        /// </summary>
        public StatsTableViewLogical FindStatsTableViewLogical(StatsTable statsTable)
        {
            return Children.OfType<StatPageItemViewLogical>()
                .SelectMany(x => x.Children)
                .OfType<StatsTableViewLogical>()
                .FirstOrDefault(x => x.StatTable == statsTable);
        }

        public void OnTableSizeChanged(HudTableArea hudArea)
        {
            try
            {
                // Stat page item and HUD menu views are repositioned from their stored delta
                // parameters. Any other child keeps the default point and so gets a zero margin.
                foreach (FrameworkElementLogical frameworkElementLogical in Children)
                {
                    Point position = new Point();
                    if (frameworkElementLogical is StatPageItemViewLogical)
                    {
                        position = HudDeltaHelper.GetPosition(
                            ((StatPageItemViewLogical)frameworkElementLogical).HudDeltaParams,
                            hudArea.PrescaledClientAreaSize, hudArea.PrescaledGapX,
                            hudArea.PrescaledGapY);
                    }
                    else if (frameworkElementLogical is HudMenuLogical)
                    {
                        position = HudDeltaHelper.GetPosition(
                            ((HudMenuLogical)frameworkElementLogical).HudDeltaParams,
                            hudArea.PrescaledClientAreaSize, hudArea.PrescaledGapX,
                            hudArea.PrescaledGapY);
                    }
                    frameworkElementLogical.Margin = new Thickness(position.X, position.Y, 0, 0);

                    // Copies the margin to the already created root view so the visible element
                    // moves without being rebuilt.
                    frameworkElementLogical.RootView.Margin = frameworkElementLogical.Margin;
                }
            }
            catch (Exception exception)
            {
                // An exception stops the loop, so children after the failing one keep their old
                // margins.
                LogSessions.Main.LogExceptionUnique("in HudViewLogical.OnTableSizeChanged", exception);
            }
        }

        public override FrameworkElement GetRootView()
        {
            FrameworkElement frameworkElement = base.GetRootView();
            // Set on every call, so the root view snaps to device pixels even if the base class
            // builds a new element.
            frameworkElement.SnapsToDevicePixels = true;
            return frameworkElement;
        }

        private void LogVisibleStatPageItems()
        {
            // Building the log text walks all children, so it is skipped unless the session is
            // logging.
            if (session.IsOn())
            {
                var dictionaryNamesPageItems =
                    new Dictionary<string, List<StatPageItemViewLogical>>();

                foreach (StatPageItemViewLogical poilog in Children.OfType<StatPageItemViewLogical>())
                {
                    // Views are grouped by nickname, so each player's items appear under one group
                    // keyed by IdInPage.
                    dictionaryNamesPageItems.AddOrAddToList(poilog.Player.Nickname, poilog);
                }

                var context = new InspectorViewerContext();

                foreach (KeyValuePair<string, List<StatPageItemViewLogical>> keyValuePairPoilogs in
                    dictionaryNamesPageItems)
                {
                    context.StartGroup(keyValuePairPoilogs.Key);
                    foreach (StatPageItemViewLogical poilog in keyValuePairPoilogs.Value)
                    {
                        context.AppendKeyValue(poilog.StatPageItem.IdInPage.ToString(),
                            string.Format("Position = {0}, Content = {1}", poilog.Margin, poilog.StatPageItem.Content));
                    }
                }

                session.LogCustomContext("Visible StatPageItems", LogEntryType.Text, context);

                // A second log entry per hand player lists the cell text of each stats table item.
                // This assumes any item whose content is a StatsTable has a StatsTableViewLogical
                // as its first child.
                currentHudData.Hand.Players.ForEach(p =>
                {
                    var context2 = new DataViewerContext();
                    try
                    {
                        foreach (StatPageItemViewLogical poilog in
                            Children.OfType<StatPageItemViewLogical>().Where(x => x.Player.Nickname == p.Nickname && x.StatPageItem.Content is StatsTable))
                        {
                            context2.AppendLine("*****" + poilog.StatPageItem.IdInPage + "*******");
                            context2.AppendText(poilog.FirstChild.Cast<StatsTableViewLogical>().GetCellsString());
                            context2.AppendLine(" ");
                            context2.AppendLine(" ");
                        }

                        session.LogCustomContext("VisibleStatsTables[" + p.Nickname + "]", LogEntryType.Text, context2);
                    }
                    finally
                    {
                        // Each per-player context is disposed even when logging it throws.
                        context2?.Dispose();
                    }
                });
            }
        }
    }
}
