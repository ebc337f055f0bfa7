using System.Windows.Controls;

namespace ZenreVex.Common
{
    public partial class ProgressView : UserControl
    {
        /// <summary>The progress of a ProgressViewModel: operation, bar, details and elapsed time.</summary>
        public ProgressView()
        {
            InitializeComponent();
        }
    }
}
