namespace ZenreVex.DataView
{
    public partial class TournamentsWinGraphReportView
    {
        public TournamentsWinGraphReportView()
        {
            InitializeComponent();
        }
    }
}
