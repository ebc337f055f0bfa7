namespace ZenreVex.DataView
{
    public partial class PopupWindowLogical
    {
        /// <summary>
        /// A popup window holding the child's view.
        /// </summary>
        public PopupWindowLogical(FrameworkElementLogical child)
        {
            AddLogicalChild(child);
        }
    }
}
