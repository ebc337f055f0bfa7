namespace ZenreVex.Common
{
    /// <summary>
    /// Content that shows an entity of type <typeparamref name="T"/> (a filter, an expression stat...) by its id.
    /// </summary>
    public interface IMultiEntityContainer<T>
    {
        int EntityId { get; set; }
    }
}
