namespace Common
{
    public interface IHasParent
    {
        object Parent { get; }
    }
}
