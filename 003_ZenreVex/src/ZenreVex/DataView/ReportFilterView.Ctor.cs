namespace ZenreVex.DataView
{
    public partial class ReportFilterView
    {
        public ReportFilterView()
        {
            InitializeComponent();
        }
    }
}
