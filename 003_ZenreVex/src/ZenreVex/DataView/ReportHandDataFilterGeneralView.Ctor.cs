namespace ZenreVex.DataView
{
    public partial class ReportHandDataFilterGeneralView
    {
        public ReportHandDataFilterGeneralView()
        {
            InitializeComponent();
        }
    }
}
