/*
 * Hosts a WPF HUD over a native table window and keeps it aligned with that window. Create builds
 * a visual tree from a HudViewLogical into a root Grid, has HudBaseController host the grid over
 * the table's client area, and then subscribes to move, resize and close events. The handlers
 * ignore events for other table handles. For matching events they recompute the client area, which
 * is shifted and resized for replayer hands, and they rescale or move the hosted window.
 * OnNewHandReceived rebuilds the tree and OnHandUpdate refreshes it in place; both return early
 * until IsHudCreated is set, and Dispose clears that flag.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Common;
using JetBrains.Annotations;
using ZenreVex.Common;
using ZenreVex.Entities;
using HudBase;
using ObteTia;
using ManualTreeHelper = ZenreVex.DataView.ManualTreeHelper;

namespace ZenreVex.Hud
{
    public class TableHudViewManager : IDisposable
    {
        SessionAdvanced log;

        /// <summary>
        /// Current child of hudGrid; replaced on every new hand while hudGrid itself stays hosted.
        /// </summary>
        private FrameworkElement hudVisualTree;
        public IntPtr TableHwnd;
        private HudData hudData;
        private HudViewLogical _hudViewLogic;

        /// <summary>
        /// Null until Create gets a host back; MoveHudView reads its Handle, so positioning relies
        /// on Create having succeeded.
        /// </summary>
        [CanBeNull] public HwndSource HwndSource;

        /// <summary>
        /// Set only when the host has a non-zero native handle; gates both hand-update entry points
        /// and is reset by Dispose.
        /// </summary>
        public bool IsHudCreated;
        /// <summary>
        /// Root element placed in the host; it carries the size and scale transform, so rebuilding
        /// the tree never requires re-hosting.
        /// </summary>
        private Grid hudGrid;
        public HudBaseController HudBaseController;


        /// <summary>
        /// If the client area cannot be read or no host is returned, this returns early:
        /// IsHudCreated stays false, no events are subscribed and LeaveMethod is not logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Create(HudViewLogical hudViewLogical, HudData hudData, SessionAdvanced log)
        {
            Stopwatch sw = Stopwatch.StartNew();
            log.EnterMethod($"TableHudView.ctstr, gamenumber={hudData.Hand.GameNumber}" +
                            (hudData.DynamicMessage != null ? $", #{hudData.DynamicMessage.IndexOverall}" : null));
            if (hudViewLogical == null)
                throw new ArgumentNullException(nameof(hudViewLogical));
            if (hudData == null)
                throw new ArgumentNullException(nameof(hudData));
            if (hudData.TableHwnd == IntPtr.Zero)
                throw new ArgumentNullException(nameof(TableHwnd));

            this.log = log;
            TableHwnd = hudData.TableHwnd;
            this.hudData = hudData;
            _hudViewLogic = hudViewLogical;

            hudGrid = new Grid();
            hudVisualTree = ManualTreeHelper.BuildVisualTree(null, hudViewLogical, null);
            hudGrid.Children.Add(hudVisualTree);
            // Replayer hosts are offset by the shadow margin, the same shift
            // CorrectClientAreaForReplayer adds to the area.
            if (hudData.HandSource == HandSources.Replayer)
                hudVisualTree.Margin = new Thickness(MaterialWindow.ShadowMarginShift);

            hudVisualTree.HorizontalAlignment = HorizontalAlignment.Stretch;
            hudVisualTree.VerticalAlignment = VerticalAlignment.Stretch;
            var hudTableArea = GetHudTableAreaCalculated();
            if (hudTableArea == null)
                return;

            HwndSource = HudBaseController.ShowHudBaseOnWindow(hudData.TableHwnd, hudGrid, hudTableArea.Area, hudTableArea.ScaledGapX, hudTableArea.ScaledGapY);
            if (HwndSource == null)
                return;

            //HwndSource.Handle - The native window handle associated with this window.
            if (HwndSource != null && HwndSource.Handle != IntPtr.Zero)
                IsHudCreated = true;

            // Called with the default false, so sizing and moving happen without notifying the
            // view logic.
            SetHudTableSize();

            // These three subscriptions are removed only in OnTableWindowClosed.
            HudBaseController.WindowSizeChanged += OnTableSizeChanged;
            HudBaseController.WindowMoved += OnTableWindowMoved;
            HudBaseController.WindowClosed += OnTableWindowClosed;
            sw.Stop();
            log.LeaveMethod($"TableHudView.ctstr, {sw.ElapsedMilliseconds}ms");
        }

        /// <summary>
        /// Removes the old tree and builds the new one with hudGrid passed as parent; in Create, by
        /// contrast, the result is added explicitly. Any exception is logged and not rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnNewHandReceived(HudViewLogical hudViewLogical, HudData hudData, Func<bool> toCancelHudUpdate)
        {
            if (!IsHudCreated) 
                return;

            var sw = Stopwatch.StartNew();
            log.EnterMethod($"TableHudView.OnNewHandReceived, gamenumber={hudData.Hand.GameNumber}");
            LogSessions.Main.IncCounter(nameof(OnNewHandReceived));
            try
            {
                hudGrid.Children.Remove(hudVisualTree);
                this.hudData = hudData;
                _hudViewLogic = hudViewLogical;
                hudVisualTree = ManualTreeHelper.BuildVisualTree(hudGrid, hudViewLogical, toCancelHudUpdate);
                SetHudTableSize();
            }
            catch (Exception ex)
            {
                log.LogException(
                    $"in TableHudView.OnNewHandReceived, tableHwnd={hudData.TableHwnd}, gamenumber={hudData.Hand.GameType}",
                    ex);
            }
            finally
            {
                sw.Stop();
                log.LeaveMethod($"TableHudView.OnNewHandReceived, {sw.ElapsedMilliseconds}ms");
            }
        }

        /// <summary>
        /// Refreshes the existing view logic without rebuilding or resizing; the cancel callback is
        /// passed straight through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnHandUpdate(Func<bool> toCancelHudUpdate)
        {
            if (!IsHudCreated) 
                return;

            var sw = Stopwatch.StartNew();
            log.EnterMethod($"TableHudView.OnHandUpdate, gameNumber={this.hudData.Hand.GameNumber}");
            LogSessions.Main.IncCounter(nameof(OnHandUpdate));
            try
            {
                ZenreVex.DataView.ManualTreeHelper.UpdateVisualTree(_hudViewLogic, toCancelHudUpdate);
            }
            catch (Exception ex)
            {
                log.LogException(
                    $"in TableHudView.OnHandUpdate, tableHwnd={TableHwnd}, gamenumber={this.hudData.Hand.GameNumber}", ex);
            }
            finally
            {
                sw.Stop();
                log.LeaveMethod($"TableHudView.OnHandUpdate, {sw.ElapsedMilliseconds}ms");
            }
        }

        /// <summary>
        /// Returns null when the client area is unavailable; Create treats that as "no HUD".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        HudTableArea GetHudTableAreaCalculated()
        {
            var tableArea = WinApiHelper.GetClientArea(TableHwnd);
            if (tableArea != null)
            {
                if (hudData.HandSource == HandSources.Replayer)
                    tableArea = CorrectClientAreaForReplayer(tableArea.Value, hudData.ReplayerViewModel.CurrentHand.ReplayerSize);

                return HudScaleHelper.GetHudTableArea(tableArea.Value);
            }
            return null;
        }

        /// <summary>
        /// The grid is sized to PrescaledArea and scaled by ScaleX/ScaleY through LayoutTransform,
        /// so a prescaled width of 800 with ScaleX 1.25 lays out 1000 wide. Only ArgumentException
        /// is caught and logged; other exceptions propagate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetHudTableSize(bool InvokedFromUIThread = false)
        {
            try
            {
                var tableWindowArea = WinApiHelper.GetClientArea(TableHwnd);
                log.LogObjectValue(nameof(tableWindowArea), tableWindowArea);

                if (tableWindowArea == null)
                    return;

                if (hudData.HandSource == HandSources.Replayer)
                    tableWindowArea = CorrectClientAreaForReplayer(tableWindowArea.Value, hudData.ReplayerViewModel.CurrentHand.ReplayerSize);

                var hudTableArea = HudScaleHelper.GetHudTableArea(tableWindowArea.Value);
                hudGrid.Width = hudTableArea.PrescaledArea.Width;
                hudGrid.Height = hudTableArea.PrescaledArea.Height;
                hudGrid.LayoutTransform = new ScaleTransform(hudTableArea.ScaleX, hudTableArea.ScaleY);

                MoveHudView();
                // True only on the resize-event path, via SetHudTableSize1, so the view logic sees
                // the new area after a user resize.
                if (InvokedFromUIThread)
                    _hudViewLogic.OnTableSizeChanged(hudTableArea);
            }
            catch (ArgumentException ex)
            {
                log.LogExceptionUnique("in TableHudController.SetHudViewSize", ex);
            }
        }

        /// <summary>
        /// Recomputes the area from the live window each time rather than caching it, so moves and
        /// resizes both use the current geometry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveHudView()
        {
            try
            {
                var tableClientArea = WinApiHelper.GetClientArea(TableHwnd);
                if (tableClientArea == null)
                    return;

                if (hudData.HandSource == HandSources.Replayer)
                    tableClientArea = CorrectClientAreaForReplayer(tableClientArea.Value, hudData.ReplayerViewModel.CurrentHand.ReplayerSize);

                var hudTableArea = HudScaleHelper.GetHudTableArea(tableClientArea.Value);

                // Each coordinate is cast to int before DPI conversion, so fractions are dropped
                // first; for example, a Left of 100.7 is converted as 100.
                WinApiHelper.MoveWindow(HwndSource.Handle,
                    ((int)hudTableArea.Area.Left).FromDpiPixelsToPixels(),
                    ((int)hudTableArea.Area.Top).FromDpiPixelsToPixels(),
                    ((int)hudTableArea.Area.Width).FromDpiPixelsToPixels(),
                    ((int)hudTableArea.Area.Height).FromDpiPixelsToPixels(), true);
            }
            catch (ArgumentException ex)
            {
                log.LogExceptionUnique("in TableHudController.SetHudViewSize", ex);
            }
        }

        /// <summary>
        /// Keeps the replayer client origin but shifts it by the shadow margin s, plus 30 extra on
        /// top, and replaces the size with the hand's replayer size; for example, a client at
        /// (200,100) with a 900x600 replayer size gives (200+s, 130+s, 900, 600).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rect CorrectClientAreaForReplayer(Rect replayerClientArea, Size replayerHudSize)
        {
            return new Rect(
                replayerClientArea.Left + MaterialWindow.ShadowMarginShift,
                replayerClientArea.Top + MaterialWindow.ShadowMarginShift + 30/*make some gap*/,
                replayerHudSize.Width, replayerHudSize.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTableWindowMoved(IntPtr tableHwnd)
        {
            // Events arrive for any table, so only the matching handle is handled.
            if (TableHwnd == tableHwnd)
            {
                log.LogVerbose($"Table {tableHwnd} moved");
                // MoveHudView touches the WPF host, so it goes through
                // DispatcherHelper.InvokeIfNotSTA.
                ZenreVex.Common.DispatcherHelper.InvokeIfNotSTA(MoveHudView);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnTableSizeChanged(IntPtr tableHwnd)
        {
            if (tableHwnd == TableHwnd)
            {
                log.LogVerbose($"Table {tableHwnd} resized");
                // Uses the wrapper so the resize path passes true and notifies the view logic.
                ZenreVex.Common.DispatcherHelper.InvokeIfNotSTA(SetHudTableSize1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnTableWindowClosed(IntPtr tableHwnd)
        {
            if (TableHwnd == tableHwnd)
            {
                log.LogVerbose($"Table {tableHwnd} closed");
                // All three handlers are detached before HudManager is told, so no further events
                // reach this instance; Dispose is not called here.
                HudBaseController.WindowSizeChanged -= OnTableSizeChanged;
                HudBaseController.WindowMoved -= OnTableWindowMoved;
                HudBaseController.WindowClosed -= OnTableWindowClosed;
                Workflow.Get<HudManager>().OnTableClosed(tableHwnd);
            }
        }

        #region IDisposable implementation

        /// <summary>
        /// Disposes the host if one exists and drops references; clearing IsHudCreated makes later
        /// hand calls return early.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            HwndSource?.Dispose();
            hudVisualTree = null;
            _hudViewLogic = null;
            hudData = null;
            IsHudCreated = false;
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Parameterless, like MoveHudView, so it can be passed as the same kind of delegate to
        /// InvokeIfNotSTA.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetHudTableSize1()
        {
            SetHudTableSize(true);
        }

        #endregion helper methods
    }
}
