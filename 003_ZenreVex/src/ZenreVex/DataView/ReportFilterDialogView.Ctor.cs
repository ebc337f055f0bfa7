namespace ZenreVex.DataView
{
    public partial class ReportFilterDialogView
    {
        public ReportFilterDialogView()
        {
            InitializeComponent();
        }
    }
}
