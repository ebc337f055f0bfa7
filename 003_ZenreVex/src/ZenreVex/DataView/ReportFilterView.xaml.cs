using System.Windows.Controls;

namespace ZenreVex.DataView {
    //--------------------------------------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Interaction logic for ReportFilterView.xaml
    /// </summary>
    public partial class ReportFilterView : UserControl {
    }
}
