namespace ZenreVex.DataView
{
    public partial class ReportFilterDialogItemsView
    {
        public ReportFilterDialogItemsView()
        {
            InitializeComponent();
        }
    }
}
