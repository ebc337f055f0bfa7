namespace ZenreVex.RangeResearch
{
    public interface IRangeResearchDbService
    {
        void SaveReport(RangeReportResult result);
        RangeReportResultData GetReportData(int reportId, int gameTypeOptionId, IReportLoadingObserver observer);
        void DeleteReport(int reportId);
        RangeReportResultHeader GetReportHeader(int reportId);
    }
}
