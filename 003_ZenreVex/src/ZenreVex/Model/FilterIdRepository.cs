/*
 * Maps int ids to smaller ids below a fixed limit and persists each new pair to a database table,
 * so that filters and filter groups can be referenced by 16-bit numbers. A repository must be
 * loaded from its table before GetShortId is called. After that, a lookup either reuses a stored
 * pair or allocates the lowest free id, records it in two in-memory dictionaries and inserts it
 * into the table. One lock object guards the dictionaries across loading, lookup and allocation.
 * The test subclasses skip the table and truncate the id directly.
 */
using Common;
using ZenreVex.Database;
using System;
using System.Collections.Generic;

namespace ZenreVex.Model
{
    public class FilterGroupsIdRepository : ShortIdRepository
    {
        /// <summary>
        /// With a limit of 65535, allocation stops below it, so the largest issued id is 65534 and
        /// the ushort cast in GetShort never wraps.
        /// </summary>
        public FilterGroupsIdRepository() : base("filter_groups_ids", (1 << 16) - 1)
        {
        }
        public virtual ushort GetShort(int longId)
        {
            return (ushort)GetShortId(longId);
        }
    }
    public class FilterIdRepository : ShortIdRepository
    {
        public FilterIdRepository() : base("filters_ids", (1 << 16) - 1)
        {
        }
        public virtual ushort GetShort(int longId)
        {
            return (ushort)GetShortId(longId);
        }
    }

    public class FilterIdRepositoryForTests : FilterIdRepository
    {
        /// <summary>
        /// There is no table lookup here: the id is truncated to 16 bits, so 70000 becomes 4464 and
        /// distinct ids can map to the same value.
        /// </summary>
        public override ushort GetShort(int longId)
        {
            return (ushort)longId;
        }
    }

    public class FilterGroupsIdRepositoryForTests : FilterGroupsIdRepository
    {
        public override ushort GetShort(int longId)
        {
            return (ushort)longId;
        }
    }

    public class ShortIdRepository
    {
        /// <summary>
        /// Short_long and Long_Short hold the same pairs in opposite directions and are only
        /// changed together while objLock is held.
        /// </summary>
        public Dictionary<int, int> Short_long = new Dictionary<int, int>();
        public Dictionary<int, int> Long_Short = new Dictionary<int, int>();
        public bool IsLoaded { get; private set; } = false;

        /// <summary>
        /// The constructor replaces this initial value with its argument.
        /// </summary>
        public int MaxPossibleShort = 1 << 16 - 1;

        readonly string tableName;
        public string FilePath;
        object objLock = new object();

        public int GetShortId(int longId)
        {
            object thisLock = null;
            bool lockTaken = false;
            int shortId;
            try {
                thisLock = objLock;
                // Monitor is re-entrant, so the nested lock taken in CreateNewShortId on the same
                // thread does not block.
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                if (!IsLoaded)
                    throw new InvalidOperationException("Trying to GetShortId but repository is not loaded");
                if (!Long_Short.TryGetValue(longId, out shortId))
                {
                    shortId = CreateNewShortId();
                    Short_long.Add(shortId, longId);
                    Long_Short.Add(longId, shortId);
                    // Save runs after both dictionaries are updated, so an exception from it
                    // propagates with the pair already held in memory.
                    Save(longId, shortId);
                }
                return shortId;
            }
            finally {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }
    
        public int GetLongId(int shortId)
        {
            object thisLock = null;
            bool lockTaken = false;
            int longId;
            try {
                thisLock = objLock;
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                // An unknown short id yields 0, which CreateNewShortId never issues, so 0 means
                // there is no mapping. Unlike GetShortId, this method does not check IsLoaded.
                Short_long.TryGetValue(shortId, out longId);
                return longId;
            }
            finally {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }
        public int CreateNewShortId()
        {
            object thisLock = null;
            bool lockTaken = false;
            int shortId;
            try {
                thisLock = objLock;
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                // A linear scan from 1 finds the lowest unused id; with 1, 2 and 4 taken it
                // returns 3. It throws once every id below MaxPossibleShort is in use.
                shortId = 1;
                while (shortId < MaxPossibleShort)
                {
                    if (!Short_long.ContainsKey(shortId))
                        return shortId;

                    shortId += 1;
                }
                throw new Exception($"No more ids {MaxPossibleShort}");
            }
            finally {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }

        public ShortIdRepository(string table_name, int maxPossibleShort)
        {
            tableName = table_name;
            MaxPossibleShort = maxPossibleShort;
        }
        

        /// <summary>
        /// This method takes no lock itself; GetShortId calls it while holding objLock.
        /// </summary>
        public void Save(int longId, int shortId)
        {
            $"INSERT INTO {tableName} VALUES({longId}, {shortId})".ExecuteNonQuery();
        }

        public ShortIdRepository Load()
        {
            object thisLock = null;
            bool lockTaken = false;
            try {
                thisLock = objLock;
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                // Each row gives the long id in its first column and the short id in its second.
                var ids = $"select long_id, short_id from {tableName}".ExecuteQuery(dr =>
                {
                    var result = new
                    {
                        longId = Convert.ToInt32(dr[0]),
                        shortId = Convert.ToInt32(dr[1]),
                    };
                    return result;
                });
                foreach (var item in ids)
                {
                    // Add throws on a duplicate key, so calling Load a second time on the same
                    // instance, or loading a table with a repeated id, raises ArgumentException.
                    Short_long.Add(item.shortId, item.longId);
                    Long_Short.Add(item.longId, item.shortId);
                }
                // IsLoaded is set only after every row has been added, so an exception part-way
                // through leaves the repository unloaded.
                IsLoaded = true;


                return this;
            }
            finally {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }
    }
}
