using System.Windows;

namespace ZenreVex.Common
{
    public partial class OkCancelDialogView
    {
        public OkCancelDialogView()
        {
        }

        /// <summary>
        /// Creates the dialog view around its content (the view of the dialog's view model content)
        /// </summary>
        public OkCancelDialogView(FrameworkElement content)
            : this()
        {
            Content = content;
        }
    }
}
