using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for ReportFilterDialogView.xaml
    /// </summary>
    public partial class ReportFilterDialogView : UserControl
    {
    }
}
