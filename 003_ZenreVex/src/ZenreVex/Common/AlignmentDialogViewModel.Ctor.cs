using System.Windows;

namespace ZenreVex.Common
{
    public partial class AlignmentDialogViewModel
    {
        public AlignmentDialogViewModel()
        {
            PropertyChanged += SubscribedPropertyChanged;
        }

        public AlignmentDialogViewModel(VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment)
        {
            SetAlign(verticalAlignment, horizontalAlignment);
            VerticalAlignment = verticalAlignment;
            HorizontalAlignment = horizontalAlignment;

            PropertyChanged += SubscribedPropertyChanged;
        }
    }
}
