/*
 * Keeps an in-memory map from file path to stored hash bytes. The map is filled from the
 * autoimported_files table and updated one file at a time, with a private lock around both
 * writers.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using Npgsql;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace ZenreVex.Import
{
    public class AutoImportedFilesCache
    {
        public Dictionary<string, byte[]> Hashes = new Dictionary<string, byte[]>();

        private readonly object locker = new object();

        public void AddOrUpdate(string filePath, byte[] hash)
        {
            lock (locker)
                Hashes.AddOrSet(filePath, hash);
        }

        public void Load()
        {
            lock (locker)
            {
                // Only the first two columns of each row are read: the file path and the hash as
                // text.
                var temps = QueryExtensions.ExecuteQuery("SELECT * FROM autoimported_files", dr => new
                {
                    filePath = dr[0].ToString(),
                    hash = dr[1].ToString()
                });

                // Rows whose file is gone from disk are dropped, and the hash text is stored as
                // its UTF-16 bytes.
                foreach (var temp in temps.Where(x => File.Exists(x.filePath)))
                    Hashes.AddIfNotExists(temp.filePath, Encoding.Unicode.GetBytes(temp.hash));
            }
        }

        public void Flush()
        {
        }
    }
}
