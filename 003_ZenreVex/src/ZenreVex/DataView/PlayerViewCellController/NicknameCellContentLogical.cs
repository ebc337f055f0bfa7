/*
 * Builds the nickname cell as a TextBlock and attaches a hover popup when a nonzero popup id is
 * assigned. Line height is pinned to the font size, and this object is recorded as the root's
 * logical view.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.Hud;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class NicknameCellContentViewLogical : ZenreVex.DataView.TextBlockLogical
    {
        private readonly NicknameCellContent _content;
        private readonly StatisticsViewData _data;
        private readonly StatisticsViewContext _context;

        public override FrameworkElement GetRootView()
        {
            var root = (TextBlock)base.GetRootView();

            // An id of 0 counts as no popup, even when IsPopupAssigned is true.
            if (_content.IsPopupAssigned && _content.AssignedPopupId != 0)
                new PopupTreeController(root, () =>
                {
                    // The lambda runs when the popup is requested, so HUD popups can be turned off
                    // after the cell is built. A null result means no popup.
                    if (_context.IsHud && HudManager.IsPopupsDisabled)
                        return null;

                    // The clone gets IsHud set to false, so the popup renders as a non-HUD view
                    // and the cell's own context is not changed.
                    return StatsTableCellPopupHelper.GetAssignedPopupWindow(_content.AssignedPopupId, _data, _context.Clone().Do(x => x.IsHud = false));
                }, ConfigStatsPopupGeneral.HoverDelay(_context.IsHud));


            root.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            root.LineHeight = root.FontSize;
            

            this.RootView = root;
            ManualTreeHelper.SetLogicalView(root, this);

            return root;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
