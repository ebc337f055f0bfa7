using System.Windows.Controls;

namespace ZenreVex.DataView.Reports.Header
{
    public partial class ReportLastFiltersDialogView : UserControl
    {
    }
}
