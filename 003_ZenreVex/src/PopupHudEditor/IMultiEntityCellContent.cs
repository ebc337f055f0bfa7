namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A cell content that shows one entity of a multi entity editor (stat, badge, filter).
    /// </summary>
    public interface IMultiEntityCellContent
    {
        int EntityId { get; }
    }
}
