namespace ZenreVex.RangeResearch
{
    public interface IReportLoadingObserver
    {
        void OnPlayerDataLoaded();
    }
}
