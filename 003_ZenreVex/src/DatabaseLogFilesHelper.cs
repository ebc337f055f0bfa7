/*
 * Names and prunes PostgreSQL log files in the logs folder under the current directory.
 */
using System;
using System.IO;
using System.Linq;

namespace ZenreVex
{
    public class DatabaseLogFilesHelper
    {
        public static string GetLogFileName()
        {
            // Slashes and colons from the general date-time format are replaced with underscores
            // so the timestamp is valid in a file name.
            return $"{Environment.CurrentDirectory}\\logs\\pgsqllog_{DateTime.Now.ToString("g").Replace("/", "_").Replace(":", "_")}.txt";
        }

        public static void RemoverExpiredLogFiles()
        {
            Directory.GetFiles($"{Environment.CurrentDirectory}\\logs", "*", SearchOption.AllDirectories)
                .Where(x => x.Contains("pgsqllog_"))
                .Where(file => File.GetCreationTime(file) < DateTime.Now.AddDays(-2))
                .ToList()
                .ForEach(File.Delete);
        }
    }
}
