using System.Collections.Generic;

namespace Common
{
    /// <summary>A list of the most recent items: inserting beyond MaxCount drops the oldest (the last ones).</summary>
    public class ExpirableList<T> : List<T>
    {
        public int MaxCount = 10;

        public void InsertAndRefresh(int index, T item)
        {
            Insert(index, item);
            if (Count > MaxCount)
                RemoveRange(MaxCount, Count - MaxCount);
        }
    }
}
