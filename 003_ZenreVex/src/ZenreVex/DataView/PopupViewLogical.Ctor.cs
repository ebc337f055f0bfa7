using System.Collections.Generic;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class PopupViewLogical
    {
        /// <summary>
        /// A tab per stat page of the popup, each holding the page's items.
        /// </summary>
        public PopupViewLogical(Popup popup, StatisticsViewData data, StatisticsViewContext context)
        {
            Popup = popup;

            foreach (var statPage in popup.StatPages ?? new List<StatPage>())
            {
                var statPageLogical = new StatPageViewLogical();
                foreach (var statPageItem in statPage.StatPageItems ?? new List<StatPageItem>())
                    statPageLogical.AddLogicalChild(new StatPageItemViewLogical(statPageItem, data, context, default(ZenreVex.Hud.HudDeltaParams)));

                var tabItemLogical = new TabItemLogical { Header = statPage.Title };
                tabItemLogical.AddLogicalChild(statPageLogical);
                AddLogicalChild(tabItemLogical);
            }
        }
    }
}
