namespace ZenreVex.Common
{
    public partial class AlignmentDialogChangedEventArgs
    {
        public AlignmentDialogChangedEventArgs(System.Windows.VerticalAlignment verticalAlignment, System.Windows.HorizontalAlignment horizontalAlignment)
        {
            VerticalAlignment = verticalAlignment;
            HorizontalAlignment = horizontalAlignment;
        }

        /// <summary>A horizontal alignment is chosen (Stretch stands for none)</summary>
        public bool HasHorizontalChanges => HorizontalAlignment != System.Windows.HorizontalAlignment.Stretch;

        /// <summary>A vertical alignment is chosen (Stretch stands for none)</summary>
        public bool HasVerticalChanges => VerticalAlignment != System.Windows.VerticalAlignment.Stretch;
    }
}
