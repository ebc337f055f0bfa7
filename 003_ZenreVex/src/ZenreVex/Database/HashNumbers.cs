namespace ZenreVex.Database
{
    /// <summary>
    /// Класс для хранения номеров рук
    /// </summary>
    public class HashNumbers
    {
        /// <summary>
        /// Минимайльное значение
        /// </summary>
        public long MinValue;

        /// <summary>
        /// Максимальное значение
        /// </summary>
        public long MaxValue;

        /// <summary>
        /// Номера раздач
        /// </summary>
        public HashSetBlock<long> Values;

        /// <summary>
        /// Определяет, находится ли указаный номер в множестве.
        /// </summary>
        /// <param name="nmbToCheck">Проверяемый номер</param>
        /// <returns>Возвращает true, если номер найден, иначе возвращает false</returns>
        public bool Contains(long nmbToCheck)
        {
            return MinValue <= nmbToCheck && nmbToCheck <= MaxValue && Values.Contains(nmbToCheck);
        }

        /// <summary>
        /// Добавляет раздачу в коллекцию
        /// </summary>
        /// <param name="valueToAdd">Добавляемая раздача</param>
        public void Add(long valueToAdd)
        {
            Values.Add(valueToAdd);
            UpdateMinMax(valueToAdd);
        }

        /// <summary>
        /// Updates the min max.
        /// </summary>
        /// <param name="value">The value.</param>
        public void UpdateMinMax(long value)
        {
            Values.Add(value);

            if (value > MaxValue)
            {
                MaxValue = value;
            }

            if (value < MinValue)
            {
                MinValue = value;
            }
        }
    }
}
