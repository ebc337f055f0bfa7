/*
 * Builds the view for one badge cell. When the badge is visible, it wraps the badge's own view
 * and, if a nonzero popup id is assigned, attaches a popup that opens on hover or on click. When
 * the badge is hidden, it returns a collapsed placeholder. OnBadgeActivated and OnBadgeDeactivated
 * flip IsVisible and set RequiresUpdate only on a real change, so the next render rebuilds through
 * GetRootView. Popups are built from a clone of Context with IsHud set to false.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

using Common;

using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Hud;
using ZenreVex.Model;

#nullable enable

namespace ZenreVex.DataView;

public partial class BadgeCellContentViewLogical : FrameworkElementLogical
{
    private readonly BadgeCellContent _content;
    private static BadgesCache _cache = Workflow.Get<BadgesCache>();
    public bool IsVisible;
    private StatisticsViewContext Context = new StatisticsViewContext();
    private readonly StatisticsViewData _statData = new StatisticsViewData();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnBadgeDeactivated()
    {
        // A repeated deactivation returns here without marking the view for update, which avoids a
        // needless rebuild.
        if (!IsVisible)
            return;

        IsVisible = false;
        RequiresUpdate = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnBadgeActivated()
    {
        if (IsVisible)
            return;

        IsVisible = true;
        RequiresUpdate = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override FrameworkElement GetRootView()
    {
        if (IsVisible)
        {
            // The tooltip is shown only when no usable popup exists, so a badge never offers both;
            // an assigned id of 0 counts as no popup.
            var element = this.SetProperties(new BadgeViewLogical(_content.Badge)
            {
                DisplayTooltip = !_content.IsPopupAssigned || _content.AssignedPopupId == 0
            }.GetRootView());
            
            if (_content.IsPopupAssigned && _content.AssignedPopupId != 0)
            {
                // A config switch picks hover or click, and the hover delay depends on whether the
                // context is a HUD.
                if (!ConfigStatsPopupGeneral.I.OpenAssignedPopupOnMouseClick)
                    new PopupTreeController(element, GetPopup, ConfigStatsPopupGeneral.HoverDelay(Context.IsHud));
                else
                    StatsTableCellPopupHelper.AssignPopupOnClick(element, _content.AssignedPopupId, _statData,
                        Context.Clone().Do(x => x.IsHud = false));
            }

            return element;
        }

        // A hidden badge still yields an element, just collapsed, so the caller always receives a
        // view.
        return new FrameworkElement {Visibility = Visibility.Collapsed};

        Window? GetPopup()
        {
            // In a HUD context with popups disabled, no window is returned.
            if (Context.IsHud && HudManager.IsPopupsDisabled)
                return null;

            // Cloning leaves this view's Context untouched while the popup is built as non-HUD.
            return StatsTableCellPopupHelper.GetAssignedPopupWindow(_content.AssignedPopupId, _statData,
                Context.Clone().Do(x => x.IsHud = false));
        }
    }
}
