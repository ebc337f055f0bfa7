using System;
using System.Collections.Generic;

namespace Common
{
    public static class IdHelper
    {
        private static readonly Random Random = new Random();
        private static readonly HashSet<int> Given = new HashSet<int>();

        /// <summary>A new positive random id, never the same twice within a run.</summary>
        public static int GenerateUniqueId()
        {
            lock (Random)
            {
                int id;
                do
                {
                    id = Random.Next(1, int.MaxValue);
                } while (!Given.Add(id));

                return id;
            }
        }

        /// <summary>The smallest positive id not among the given ones.</summary>
        public static int GenerateUniqueShortId(this List<int> ids)
        {
            var used = new HashSet<int>(ids);
            int id = 1;
            while (used.Contains(id))
                id++;
            return id;
        }

        /// <summary>An int id derived from a Guid (its first four bytes, made positive).</summary>
        public static int ToInt(Guid guid)
        {
            return BitConverter.ToInt32(guid.ToByteArray(), 0) & int.MaxValue;
        }
    }
}
