namespace ZenreVex.Model
{
    /// <summary>
    /// Where the tabs of a popup stand. <see cref="Top"/> and <see cref="Left"/> are the names the 2.0 converter uses.
    /// </summary>
    public enum PopupTabsPlacement
    {
        TopLeft = 0,
        LeftTop = 1,
        BottomLeft = 2,
        Top = TopLeft,
        Left = LeftTop,
    }
}
