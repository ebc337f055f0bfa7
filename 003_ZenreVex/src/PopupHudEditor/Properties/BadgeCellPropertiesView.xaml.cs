using System.Windows.Controls;
using ZenreVex.Common.AdjustmentPanel;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Interaction logic for BadgeCellPropertiesView.xaml
    /// </summary>
    public partial class BadgeCellPropertiesView : UserControl
    {
        public BadgeCellPropertiesView()
        {
            InitializeComponent();
        }
    }
}
