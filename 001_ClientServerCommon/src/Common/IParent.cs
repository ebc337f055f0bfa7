namespace Common
{
    /// <summary>Marks a view model that holds child view models (their IHasParent.Parent).</summary>
    public interface IParent
    {
    }
}
