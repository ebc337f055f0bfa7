/*
 * Shows one statistics table cell as a TextBlock whose text color can follow a statistic value
 * through the cell's color ranges. GetRootView builds the block, links it back to this object and,
 * when the cell has an assigned popup, wires it to open on hover or on click, depending on
 * configuration. Hover popups get their window from GetAssignedPopupWindow, which returns none
 * while HUD popups are disabled.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Config;
using ZenreVex.Hud;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    public partial class TextCellContentViewLogical : TextBlockLogical
    {
        private readonly TextCellContent _textCellContent;
        protected readonly StatisticsViewData Data;
        protected readonly StatisticsViewContext Context;
        protected double Opacity;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnColoraDependancyFilterDataChanged()
        {
            // Data.StatData wins when set; otherwise the value is looked up by
            // ColorRangesDependancyId, and if neither gives a value the color stays as it is.
            var dependantDataValue = Data.StatData ?? Data.GameTypeStatData?.GetStatData(_textCellContent.ColorRangesDependancyId);
            if (dependantDataValue != null)
            {
                // When no range yields a color, the current foreground is kept, so the comparison
                // below sees no change.
                var color =
                    ColorRangesHelper.GetColor(
                        _textCellContent.ColorRanges,
                        dependantDataValue.StatValueDouble()) ??
                    FontOptions.Foreground;
                // RequiresUpdate is set only when the color really differs.
                if (color != FontOptions.Foreground)
                {
                    RequiresUpdate = true;
                    FontOptions.Foreground = color;
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override FrameworkElement GetRootView()
        {
            var view = base.GetRootView().Cast<TextBlock>();
            // Block line stacking with LineHeight equal to FontSize makes each text line exactly
            // one font size tall.
            view.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            view.LineHeight = FontOptions.FontSize;

            RootView = view;
            ManualTreeHelper.SetLogicalView(view, this);

            // A popup is wired only when one is assigned and its id is not 0.
            if (_textCellContent.IsPopupAssigned && _textCellContent.AssignedPopupId != 0)
            {
                if (ConfigStatsPopupGeneral.I.OpenAssignedPopupOnMouseClick == false)
                {
                    // Hover opening: the delay passed depends on whether the cell is shown in a
                    // HUD.
                    var popupTreeController = new PopupTreeController(view,
                        GetAssignedPopupWindow,
                        ConfigStatsPopupGeneral.HoverDelay(Context.IsHud));
                }
                else
                {
                    // IsHud is set to false on the result of Context.Clone(), not on Context
                    // itself.
                    StatsTableCellPopupHelper.AssignPopupOnClick(view,
                        _textCellContent.AssignedPopupId, Data,
                        Context.Clone().Do(ctx => ctx.IsHud = false));
                }
            }

            // Only opacities below 1 are applied; 1 or more leaves the TextBlock's own opacity.
            if (Opacity < 1)
            {
                view.Opacity = Opacity;
            }

            return view;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return Text;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Windows.Window GetAssignedPopupWindow()
        {
            // Used as the window source for hover popups; returns null instead of a window for HUD
            // cells while HUD popups are disabled.
            if (Context.IsHud && HudManager.IsPopupsDisabled)
            {
                return null;
            }
            
            var popupWindow =
                StatsTableCellPopupHelper.GetAssignedPopupWindow(_textCellContent.AssignedPopupId, Data,
                    Context.Clone().Do(ctx => { ctx.IsHud = false; }));

            return popupWindow;
        }
    }
}
