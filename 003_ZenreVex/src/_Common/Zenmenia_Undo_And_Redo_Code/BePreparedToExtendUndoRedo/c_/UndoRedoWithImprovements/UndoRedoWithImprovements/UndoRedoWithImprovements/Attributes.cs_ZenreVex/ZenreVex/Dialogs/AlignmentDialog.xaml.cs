namespace ZenreVex.Common
{
    public class AlignmentDialogChangedEventArgs : System.EventArgs
    {
        public System.Windows.VerticalAlignment VerticalAlignment;
        public System.Windows.HorizontalAlignment HorizontalAlignment;
    }
}
