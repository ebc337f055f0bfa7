namespace Common
{
    /// <summary>Loads the item of a key for a <see cref="KeyValueCache{TKey,TValue}"/>.</summary>
    public interface IItemLoader<TKey, TValue>
    {
        TValue LoadItem(TKey key);
    }
}
