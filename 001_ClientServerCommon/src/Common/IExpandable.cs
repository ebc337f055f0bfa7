namespace Common
{
    /// <summary>A tree item that can be expanded or collapsed.</summary>
    public interface IExpandable
    {
        bool IsExpanded { get; set; }
    }
}
