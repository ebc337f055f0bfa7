namespace ZenreVex.DataView
{
    public partial class ReportFilterDialogAddButtonView
    {
        public ReportFilterDialogAddButtonView()
        {
            InitializeComponent();
        }
    }
}
