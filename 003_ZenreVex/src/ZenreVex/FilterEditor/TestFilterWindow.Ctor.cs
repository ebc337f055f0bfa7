using Common;

namespace ZenreVex.FilterEditor
{
    public partial class TestFilterWindow
    {
        /// <summary>
        /// The filter test's window; the test (its progress timer and its hand search) stops when it closes.
        /// </summary>
        public TestFilterWindow()
        {
            InitializeComponent();
            Closing += (sender, e) => (DataContext as IParentWindowClosingObserver)?.OnParentWindowClosing();
        }
    }
}
