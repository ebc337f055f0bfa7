namespace Common
{
    /// <summary>An object that can make its default instance.</summary>
    public interface IHasDefault<T>
    {
        T Default();
    }
}
