namespace Common
{
    /// <summary>An item of a tree that knows the item it belongs to.</summary>
    public interface IHasParent
    {
        object Parent { get; set; }
    }
}
