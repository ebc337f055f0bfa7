namespace ZenreVex.DataView
{
    /// <summary>
    /// The data ids of the player data event aggregators that are not filter ids (the filters' data go under the filter's id).
    /// </summary>
    public enum DataViewTypeEnum
    {
        CurrentDisplayStats = 0
    }
}
