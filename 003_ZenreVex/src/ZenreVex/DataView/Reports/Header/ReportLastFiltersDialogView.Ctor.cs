namespace ZenreVex.DataView.Reports.Header
{
    public partial class ReportLastFiltersDialogView
    {
        public ReportLastFiltersDialogView()
        {
            InitializeComponent();
        }
    }
}
