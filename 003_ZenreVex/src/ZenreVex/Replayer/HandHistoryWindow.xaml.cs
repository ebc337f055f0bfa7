using System.Windows;

namespace ZenreVex.Replayer
{
    /// <summary>
    /// Interaction logic for HandHistoryWindow.xaml
    /// </summary>
    public partial class HandHistoryWindow
    {
        public HandHistoryWindow()
        {
            // Only loads the XAML content; callers set DataContext after construction.
            InitializeComponent();
        }
    }
}
