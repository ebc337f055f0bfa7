namespace ZenreVex.RangeResearch
{
    public partial class RangeReportBuilder
    {
        public RangeReportBuilder(IRangeReportBuildObserver observer)
        {
            _observer = observer;
        }
    }
}
