namespace ZenreVex.Packages
{
    /// <summary>
    /// Marks a cell for the next steps of a popup stat builder.
    /// </summary>
    public enum CellBuildMarkers
    {
        AvoidSplitByPositions
    }
}
