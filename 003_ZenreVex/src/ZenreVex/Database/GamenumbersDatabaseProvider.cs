namespace ZenreVex.Database
{
    using System;
    using System.Collections.Generic;
    using Common;
    using global::Common;
    using Npgsql;
    using Poker;

    /// <summary>
    /// Выполняет запросы к таблице handhistory для проверки гемнамберов на дубликаты
    /// </summary>
    public class GamenumbersDatabaseProvider
    {
        // последняя выполняемая команда NpgsqlCommand
        private readonly ObjectReference<NpgsqlCommand> lastDataReaderOperation = new ObjectReference<NpgsqlCommand>();
        
        /// <summary>
        /// Возвращает гемнамберы больше указанного, а затем предыдущий гемнамбер
        /// </summary>
        /// <param name="roomId">Идентификатор рума</param>
        /// <param name="gamenumber">гемнамебр от которого выполняется выборка</param>
        /// <returns>Перечисление гемнамберов IEnumerable<long>.</returns>
        public IEnumerable<long> GetGamenumbersGreaterAndPrev(short roomId, long gamenumber)
        {
            var values = QueryExtensions.ExecuteQuery($"SELECT gamenumber FROM handhistory WHERE room_id = {roomId} AND gamenumber > {gamenumber};", 
                    dr => Convert.ToInt64(dr[0]),
                    lastDataReaderOperation, null);
            var prevGamenumber = QueryExtensions.ExecuteSingleValue<long>($"SELECT gamenumber FROM handhistory WHERE room_id = {roomId} AND gamenumber < {gamenumber} ORDER BY gamenumber DESC LIMIT 1", Convert.ToInt64);

            foreach (var value in values)
            {
                yield return value;
            }

            yield return prevGamenumber;
        }

        /// <summary>
        /// Возвращает предыдущий гемнамбер, а затем гемнамберы из заданного диапазона
        /// </summary>
        /// <param name="roomId">Идентификатор рума</param>
        /// <param name="minGamenumber">нижняя граница выборки (включительно)</param>
        /// <param name="maxGamenumber">верхняя граница выборки (не включительно)</param>
        /// <returns>Перечисление гемнамберов IEnumerable<long>.</returns>
        /// <exception cref="System.InvalidOperationException">Exception will throw in case minGamenumber is not less than maxGamenumber</exception>
        /// <remarks>i.e.: minGamenumber will include in results but maxGamenumber will exclude from results</remarks>
        public IEnumerable<long> GetGamenmbBetweenAndPrev(Rooms roomId, long minGamenumber, long maxGamenumber)
        {
            long lastMinGamenumber;

            if (minGamenumber >= maxGamenumber)
            {
                throw new InvalidOperationException($"minGamenumber({minGamenumber}) should be less than maxGamenumber({maxGamenumber})");
            }
            
            lastMinGamenumber = QueryExtensions.ExecuteSingleValue<long>($"SELECT gamenumber FROM handhistory WHERE room_id = {(int)roomId} AND gamenumber < {minGamenumber} ORDER BY gamenumber DESC LIMIT 1", Convert.ToInt64);
            yield return lastMinGamenumber;
            
            foreach (var value in QueryExtensions.ExecuteQuery($"select gamenumber from handhistory where room_id = {(int)roomId} and gamenumber >= {minGamenumber} and gamenumber < {maxGamenumber}",
                dr => Convert.ToInt64(dr[0]), lastDataReaderOperation, null))
            {
                yield return value;
            }
        }
        
        /// <summary>
        /// Отменяет выполнение последнего запроса
        /// </summary>
        public void CancelCommand()
        {
            try
            {
                // может быть Null, если загрузка ещё не началась
                if (lastDataReaderOperation.Value != null)
                {
                    lastDataReaderOperation.Value.Cancel();    
                }
            }
            catch (Exception ex)
            {
                LogSessions.Import.LogException("in GamenumbersDbService.CancelCommand", ex);
            }
        }
    }
}
