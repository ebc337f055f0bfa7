namespace ZenreVex.RangeResearch
{
    public interface IRangeReportBuildObserver
    {
        void OnFindingPlayersStarted();
        void OnFindingPlayerProcessed();
        void OnPlayerFound();
        void OnFindingPlayersCompleted();
        void OnLoadingDataStarted();
        void OnPlayersDataLoaded();
        void OnLoadingDataCompleted();
    }
}
