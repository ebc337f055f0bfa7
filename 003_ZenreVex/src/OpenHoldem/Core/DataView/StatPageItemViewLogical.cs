/*
 * Drives one statistics item on a HUD overlay, handling dragging and clicking when the view runs
 * inside a HUD. A drag is clamped to the overlay grid and turned into a delta relative to the
 * table's prescaled client area. That delta is published through the event aggregator. Other items
 * with equal HudDeltaParams receive it and shift their own margins by that fraction of their own
 * table size. A left click opens the main statistics popup for the bound player unless popups are
 * disabled.
 */
using Common;
using static Common.MovingHelper;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Entities;
using ZenreVex.Hud;
using ZenreVex.Hud.Helpers;
using ZenreVex.Model;
using ZenreVex.Poker;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.DataView {
  public partial class StatPageItemViewLogical : BorderLogical {
    private readonly StatisticsViewContext _context;

    public StatPageItem StatPageItem { get; set; }

    public StatisticsViewData Data { get; set; }

    public HudDeltaParams HudDeltaParams { get; set; }

    public int SeatNmbInHud { get; set; }

    public NicknameRoom Player { get; set; }

    public override FrameworkElement GetRootView() {
      FrameworkElement rootView = base.GetRootView();

      // Only HUD views get drag and click handling; inner popups may be clicked but not dragged.
      if (_context.IsHud) {
        if (!_context.IsInnerPopup) {
          HudMovingHelper.BindToMovingEvents(rootView, OnStatPageItemMoved);
        }

        rootView.MouseLeftButtonDown += OnMouseClick;
        // A non-null background brush makes the whole border hit-testable, so clicks on empty
        // space reach OnMouseClick.
        rootView.Cast<Border>().Background = "#01000000".ToBrush();
      }

      return rootView;
    }

    /// <summary>
    /// Synchronizes other huds in maintable and in binded or synchronized replayer. 
    /// </summary>
    /// <param name="args"></param>
    private void UpdateOtherHudByNewStat(StatPageItemMovedInHudEventArgs args, FrameworkElement child) {
      // Skips the item that raised the move, since its margin already reflects the drag.
      if (args.StatPageItemViewLogical == this)
        return;

      var deltaParams = args.StatPageItemViewLogical.HudDeltaParams;
      if (!deltaParams.Equals(HudDeltaParams))
        return;

      // A replayer item and a live table item are kept in step only when the replayer setting asks
      // for it.
      if (!ConfigReplayer.I.SynscronizeHUDWithRealGame && _context.IsReplayer != args.StatPageItemViewLogical._context.IsReplayer)
        return;

      var tableClientArea = _context.TableHudManager?.GetTableClientArea(); // non - hud logicals have no TableHudManager.

      if (tableClientArea == null) 
        return;

      var tableArea = tableClientArea.Value.GetHudTableArea();

      var v = tableArea.PrescaledClientAreaSize;

      // The delta is a fraction of the source table's size, so it is rescaled here; for example, X
      // 0.0125 on a 1000-wide area shifts the margin by 12.5.
      child.ShiftMargin(v.Width * args.Delta.X, v.Height * args.Delta.Y);
    }
    /// <summary>
    ///   Occurs when [stat page item moved].
    ///   Calculate and save delta corrdinates for margin of stat page item.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="MovedEventArgs" /> instance containing the event data.</param>
    private void OnStatPageItemMoved(object sender, MovedEventArgs e) {
      try {
        var rootChild = ((Border)sender).Child;

        var frameworkElement = (FrameworkElement)rootChild;
        var tableClientArea = _context.TableHudManager?.GetTableClientArea();
        var overlayGrid = ((Border)sender).FindParent<Grid>();
        // Without a table area or an enclosing grid there is no size to clamp against or scale by,
        // so the move is not published.
        if (tableClientArea == null || overlayGrid == null)
          return;

        Thickness margin;
        var tableArea = tableClientArea.Value.GetHudTableArea();
        var v = tableArea.PrescaledClientAreaSize;
        Point reponse = HudMovingHelper.GetDeltaRelativeSize(tableArea.PrescaledClientArea, e.Delta);

        // Checks whether the dragged border left the grid, keeping a 1-pixel band inside its
        // edges.
        if ((margin = ((Border)sender).Margin).Left < 0 || (margin = ((Border)sender).Margin).Top < 0 || (margin = ((Border)sender).Margin).Left + frameworkElement.ActualWidth > overlayGrid.ActualWidth - 1 || (margin = ((Border)sender).Margin).Top + frameworkElement.ActualHeight > overlayGrid.ActualHeight - 1) {
          Thickness margin0 = ((Border)sender).Margin;

          ((Border)sender).Margin = new Thickness(Math.Min(overlayGrid.ActualWidth - frameworkElement.ActualWidth - 2, Math.Max(0, ((Border)sender).Margin.Left)), Math.Min(overlayGrid.ActualHeight - frameworkElement.ActualHeight - 2, Math.Max(0, ((Border)sender).Margin.Top)), 0, 0);
          // The published delta is corrected by the clamp so peers land on the clamped spot; for
          // example, left -10 clamped to 0 on an 800-wide area adds 10/800 = 0.0125 to X.
          reponse = reponse.Shift((((Border)sender).Margin.Left - margin0.Left) / v.Width,
                                 (((Border)sender).Margin.Top - margin0.Top) / v.Height);
        }
        Workflow.EventAggregator.GetEvent<StatPageItemMovedInHud>().Publish(new StatPageItemMovedInHudEventArgs {
          StatPageItemViewLogical = this,
          Delta = reponse
        });
      } catch (Exception exc) {
        // Failures are logged as warnings rather than thrown, so a bad drag does not break the UI
        // event chain.
        ZenreVex.Common.LogSessions.Hud.LogExceptionUnique("in OnStatPageItemMoved", exc, null, Level.Warning);
      }
    }

    private void OnStatPageItemMovedInHud(StatPageItemMovedInHudEventArgs args) {
      // The root view may not exist yet, and there is nothing to move until it does.
      if (RootView != null)
        UpdateOtherHudByNewStat(args, RootView);
    }

    private void OnMouseClick(object sender, MouseButtonEventArgs e) {
      // The global switch overrides every item, so no popup opens while it is set.
      if (HudManager.IsPopupsDisabled)
        return;

      NicknameRoom player = Player;

      // The popup gets a fresh context that carries over only the restriction flag from this view.
      StatisticsPopupService.ShowMainPopup(player.Nickname, player.Room, Data.GameTypeOption, new StatisticsViewContext {
        IsRestrictionsApplied = _context.IsRestrictionsApplied
      }, null, null, false);
    }
  }
}
