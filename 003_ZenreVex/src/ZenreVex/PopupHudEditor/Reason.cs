namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// What of a stats table changed when its cells are updated from it.
    /// </summary>
    public enum Reason
    {
        Stats
    }
}
