namespace ZenreVex.Database
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common;
    using Gurock.SmartInspect;
    using Poker;

    /// <summary>
    /// Класс, проверяющий дубликаты на рабочей базе, через выборку из БД и хеширование загруженных раздач
    /// </summary>
    public class CheckDuplicates
    {
        // объект для доступа к таблице handhistory
        private readonly GamenumbersDatabaseProvider checkDuplicateDbService;

        // хеш-таблица с гемнмбер из БД
        private readonly Dictionary<Rooms, HashNumbers> dbRoomsGamenumbers;

        // количество закешированных записей
        private int cashSize;

        // максиммаьлный размер кеша для хранения в памяти (размер блока будет размером с этот делённый на количество румой)
        private int maxCashSize;

        // объект блокировки доступа к hash таблице
        private readonly object lockObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckDuplicates"/> class.
        /// </summary>
        /// <param name="checkDuplicateDbService">The GamenumbersDatabaseProvider.</param>
        public CheckDuplicates(GamenumbersDatabaseProvider checkDuplicateDbService)
        {
            this.checkDuplicateDbService = checkDuplicateDbService;
            // The map must exist before Reset runs, because Reset clears and refills it.
            dbRoomsGamenumbers = new Dictionary<Rooms, HashNumbers>();
            CashSize = 0;
            MaxCashSize = 50000000;
            Reset();
            lockObject = new object();
        }
        
        /// <summary>
        /// Инициализирует хэш таблицу
        /// </summary>
        public void Reset()
        {
            dbRoomsGamenumbers.Clear();

            var bottom = Enumerable.Min(EnumHelper.GetValues<Rooms>(), x => (int)x);
            var top = Enumerable.Max(EnumHelper.GetValues<Rooms>(), x => (int)x);
            
            // Every integer from the lowest to the highest Rooms value gets a key, including
            // values no member uses. For example, members 0, 2 and 5 give keys 0 through 5, so
            // indexing by any declared room never misses.
            for (var counter = bottom; counter < top + 1; counter++)
            {
                dbRoomsGamenumbers.Add((Rooms)counter, new HashNumbers());
            }
        }

        /// <summary>
        /// Возвращает или устанавливает количество закешированных записей
        /// </summary>
        public int CashSize
        {
            get
            {
                return cashSize;
            }

            private set
            {
                cashSize = value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает максиммаьлный размер кеша для хранения в памяти (размер блока будет размером с этот делённый на количество румой)
        /// </summary>
        public int MaxCashSize
        {
            get
            {
                return maxCashSize;
            }

            set
            {
                maxCashSize = value;
            }
        }

        /// <summary>
        /// Выполняет проверку существования раздачи в БД или в хеш-таблице
        /// </summary>
        /// <param name="room">The room.</param>
        /// <param name="gamenumber">The gamenumber.</param>
        /// <returns>Возвращает true если раздача в БД найдена (дуликат), иначе возвращает false</returns>
        public bool DoesHandsExistsInDb(Rooms room, long gamenumber)
        {
            // The lookup and the insert run under one lock, so two callers with the same number
            // cannot both see it as new.
            lock (lockObject)
            {
                try
                {
                    if (!dbRoomsGamenumbers[room].Contains(gamenumber))
                    {
                        // Only numbers below the cached minimum cause a database read; a number at
                        // or above it is judged from the cache alone.
                        if (gamenumber < dbRoomsGamenumbers[room].MinValue)
                        {
                            // Loads the numbers between the requested one and the current minimum,
                            // extending the cache downward before the recheck.
                            AddGamenumbers(room, this.checkDuplicateDbService.GetGamenmbBetweenAndPrev(room, gamenumber, dbRoomsGamenumbers[room].MinValue));
                            if (!dbRoomsGamenumbers[room].Contains(gamenumber))
                            {
                                // The number is recorded, so a later call with the same number
                                // returns true.
                                dbRoomsGamenumbers[room].Add(gamenumber);
                                return false;
                            }

                            return true;
                        }
                        
                        dbRoomsGamenumbers[room].Add(gamenumber);
                        return false;
                    }
                    
                    return true;
                }
                catch (Exception ex)
                {
                    LogSessions.Import.LogExceptionUnique("in CheckDuplicates.DoesHandsExistsInDb", ex, null, Level.Warning);

                    // Any failure reports the hand as a duplicate, so an error never lets it
                    // through as new.
                    return true;
                }
            }
        }
        
        /// <summary>
        /// Очищает хеш-таблицу
        /// </summary>
        public void ClearCache()
        {
            Reset();
        }
        
        /// <summary>
        /// Cancels the command.
        /// </summary>
        public void CancelCommand()
        {
            checkDuplicateDbService.CancelCommand();
        }

        /// <summary>
        /// Adds the gamenumbers.
        /// </summary>
        /// <param name="room">The room.</param>
        /// <param name="en">The list of numbers.</param>
        private void AddGamenumbers(Rooms room, IEnumerable<long> en)
        {
            try
            {            
                var dbConn = this.dbRoomsGamenumbers[room];
                // A null sequence adds nothing.
                if (en != null)
                {
                    foreach (var dr in en)
                    {
                        if (!dbConn.Contains(dr))
                        {
                            dbConn.Add(dr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Numbers added before the failure stay in the cache.
                LogSessions.Import.LogExceptionUnique("in CheckDuplicates.AddGamenumbers", ex, null, Level.Warning);
            }
        }
    }
}
