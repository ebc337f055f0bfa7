/*
 * Event data that carries a chosen vertical and horizontal alignment as two public, settable
 * fields.
 */
namespace ZenreVex.Common
{
    public partial class AlignmentDialogChangedEventArgs : System.EventArgs
    {
        public System.Windows.VerticalAlignment VerticalAlignment;
        public System.Windows.HorizontalAlignment HorizontalAlignment;
    }
}
