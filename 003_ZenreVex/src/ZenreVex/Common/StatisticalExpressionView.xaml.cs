/*
 * Code-behind for a user control whose content is defined in XAML; construction only loads that
 * markup.
 */
using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// Interaction logic for StatisticalExpressionView.xaml
    /// </summary>
    public partial class StatisticalExpressionView : UserControl
    {
        public StatisticalExpressionView()
        {
            InitializeComponent();
        }
    }
}
