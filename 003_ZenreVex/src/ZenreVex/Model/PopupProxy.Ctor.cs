using System.Linq;
using Common;

namespace ZenreVex.Model
{
    public partial class PopupProxy
    {
        /// <summary>
        /// What the HUD checks of a popup (or a HUD profile's popup) while hands come: the filters its display conditions use.
        /// </summary>
        public PopupProxy(Popup popup, FilterCheckProxyProvider filterCheckProxyProvider)
        {
            this.filterCheckProxyProvider = filterCheckProxyProvider;
            DisplayFiltersIds = popup?.GetDisplayFiltersIds().Distinct().ToList() ?? new System.Collections.Generic.List<int>();
            DisplayFiltersProxies = DisplayFiltersIds.Select(GetFilterCheckProxy).Where(x => x != null).ToList();
        }
    }
}
