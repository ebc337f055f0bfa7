namespace ZenreVex.Common
{
    public partial class PopupWindow
    {
        public PopupWindow()
        {
        }

        /// <summary>
        /// Creates popup window that opens near the mouse cursor, shifted by (dx, dy), inside the working area
        /// </summary>
        public PopupWindow(double dx, double dy)
            : this()
        {
            this.SetOpenToFitWorkingArea(dx, dy);
        }
    }
}
