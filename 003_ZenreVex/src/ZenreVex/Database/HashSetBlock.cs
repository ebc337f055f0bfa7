namespace ZenreVex.Database
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Коллекция блоков типовв HashSet
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class HashSetBlock<T>
    {
        /// <summary>
        /// Коллекция хэш таблиц
        /// </summary>
        public List<HashSet<T>> HashSets = new List<HashSet<T>>();

        /// <summary>
        /// Текущая хэш таблица
        /// </summary>
        private HashSet<T> currentHashSet;

        /// <summary>
        /// Максимальный размер блока
        /// </summary>
        public int MaxSize;

        /// <summary>
        /// Добавляет объект в хэш таблицу
        /// </summary>
        /// <param name="obj">Добавляемый объект</param>
        public void Add(T obj)
        {
            try
            {
                // A new block starts only once the current one holds more than MaxSize items, so
                // each block holds up to MaxSize + 1. With MaxSize 2, blocks fill to 3.
                if (currentHashSet == null || currentHashSet.Count > MaxSize)
                {
                    currentHashSet = new HashSet<T>();
                    HashSets.Add(currentHashSet);
                }

                // Only the current block rejects a repeat; an item already in an earlier block is
                // stored again.
                currentHashSet.Add(obj);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Определяет, присутствует ли элемент в коллкции
        /// </summary>
        /// <param name="obj">Искомый объект</param>
        /// <returns>Возвращает true, елси объект найден, иначе возвращает false</returns>
        public bool Contains(T obj)
        {
            // Scans the blocks one by one, so cost grows with their number.
            return HashSets.Any(x => x.Contains(obj));
        }
    }
}
