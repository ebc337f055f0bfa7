namespace ZenreVex.DataView
{
    public partial class PopupViewLogical
    {
        /// <summary>
        /// A tab per stat page of the popup, each holding the page's items.
        /// </summary>
        public PopupViewLogical(ZenreVex.Model.Popup popup, StatisticsViewData data, StatisticsViewContext context)
        {
            Popup = popup;

            foreach (var statPage in popup.StatPages)
            {
                var statPageLogical = new StatPageViewLogical();
                foreach (var statPageItem in statPage.StatPageItems)
                    statPageLogical.AddLogicalChild(new StatPageItemViewLogical(statPageItem, data, context, default(ZenreVex.Hud.HudDeltaParams)));

                var tabItemLogical = new TabItemLogical { Header = statPage.Title };
                tabItemLogical.AddLogicalChild(statPageLogical);
                AddLogicalChild(tabItemLogical);
            }
        }
    }
}
