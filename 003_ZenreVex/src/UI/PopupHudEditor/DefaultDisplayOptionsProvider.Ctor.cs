using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class DefaultDisplayOptionsProvider
    {
        /// <summary>
        /// The display conditions the Properties panel shows while several cells or items are selected; the stat
        /// page's mass apply / mass replace puts them on each of those.
        /// </summary>
        public DefaultDisplayOptionsProvider()
        {
            DisplayOptions = new DisplayOptionsViewModel(new DisplayOptions());
        }
    }
}
