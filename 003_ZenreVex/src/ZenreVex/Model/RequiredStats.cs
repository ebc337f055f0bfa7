namespace ZenreVex.Model
{
    /// <summary>
    /// Built-in stats the program imports on its own (see <see cref="RequiredStatsBuilder"/>).
    /// A value is the filter id its data is stored under (GameTypeStatData.GetRequiredStatData).
    /// </summary>
    public enum RequiredStats
    {
        FoldToStealBBvsBTN = 1,
        FoldToStealSBvsBTN = 2,
        CallToStealBBvsBTN = 3,
        CallToStealSBvsBTN = 4,
        RaiseToStealBBvsBTN = 5,
        RaiseToStealSBvsBTN = 6,
    }
}
