using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// Логика взаимодействия для BaseStatsRangeView.xaml
    /// </summary>
    public partial class BaseStatsRangeView : UserControl
    {
        public BaseStatsRangeView()
        {
            InitializeComponent();
        }
    }
}
