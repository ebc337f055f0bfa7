/*
 * Decides whether a file on disk was already imported by comparing its current size and last write
 * time with the row kept for its path in the imported_files table. IsFileImported reads the disk
 * side through ImportedFileInfo.FromFile and the stored side through GetImpotedFileInfoFromDb,
 * then compares them. MarkFileAsImported writes the current disk values through the
 * update_imported_file database function, so a later check on the unchanged file matches. Paths
 * are escaped with ReplacePgChars before being placed in SQL text.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;

namespace ZenreVex.Database
{
    public class ImportedFilesService
    {
        /// <summary>
        /// Any exception from the check, such as unreadable metadata or a database failure, is
        /// swallowed and the caller's exceptionResult returned. The caller therefore decides
        /// whether a failed check counts as imported or not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFileImportedOrCatch(string filePath, bool exceptionResult)
        {
            try
            {
                return IsFileImported(filePath);
            }
            catch (Exception)
            {
                return exceptionResult;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFileImported(string filePath)
        {
            // FromFile returns null for a missing or unreadable file. This is raised as
            // IOException so that it is not confused with "not imported".
            var importedFileInfo = ImportedFileInfo.FromFile(filePath);

            if (importedFileInfo == null)
                throw new IOException("Can't read fileinfo for " + filePath);

            var impotedFileInfoFromDb = GetImpotedFileInfoFromDb(filePath);

            // A missing row gives false. Example: disk 2048 bytes and stored 2048 with times
            // within the AlmostEqual tolerance of 1000 gives true, while a stored size of 2049
            // gives false whatever the times.
            return impotedFileInfoFromDb != null && impotedFileInfoFromDb.Size == importedFileInfo.Size &&
                   impotedFileInfoFromDb.LastModified
                       .AlmostEqual(importedFileInfo.LastModified, 1000);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MarkFileAsImported(string filePath)
        {
            if(filePath == null)
                throw new ArgumentNullException("filePath");
            
            // A missing or unreadable file is skipped without error, leaving the table unchanged.
            var importedFileInfo = ImportedFileInfo.FromFile(filePath);
            if(importedFileInfo != null)
                MarkFileAsImported(importedFileInfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MarkFileAsImported(ImportedFileInfo fileInfo)
        {
            // The timestamp is formatted with the invariant culture, so the literal's digits and
            // separators do not depend on the machine's regional settings.
            if (fileInfo == null)
                throw new ArgumentNullException("fileInfo");

            $"SELECT update_imported_file('{PgDatabaseHelper.ReplacePgChars(fileInfo.FilePath)}',timestamp '{fileInfo.LastModified.ToString(DateTimeHelper.Format_yyyy_mm_dd_H_mm_ss, System.Globalization.CultureInfo.InvariantCulture)}', {fileInfo.Size})::TEXT"
                .ExecuteNonQuery();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImportedFileInfo GetImpotedFileInfoFromDb(string filePath)
        {
            if (filePath == null)
                throw new ArgumentNullException("filePath");
            
            // The date comes back as text in SelectPgFormat and is parsed with
            // DateTimeHelper.Parse. FirstOrDefault yields null when no row matches, which
            // IsFileImported reads as not imported.
            return $"SELECT to_char(last_modified_date, '{DateTimeHelper.SelectPgFormat}') , file_size FROM imported_files WHERE file_path = '{PgDatabaseHelper.ReplacePgChars(filePath)}'"
                .ExecuteQuery(x => new ImportedFileInfo
                {
                    FilePath = filePath,
                    LastModified = DateTimeHelper.Parse(x[0].ToString()),
                    Size = Convert.ToInt64(x[1])
                }).FirstOrDefault();
        }
    }

    public class ImportedFileInfo
    {
        public string FilePath;
        public DateTime LastModified;
        public long Size;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImportedFileInfo FromFile(string filePath)
        {
            try
            {
                var info = new FileInfo(filePath);

                // The FileInfo constructor throws for a null or malformed path, and the catch
                // below turns that into null.
                if (!File.Exists(filePath))
                    return null;

                // LastWriteTimeUtc is used, so both stored and compared times are in UTC.
                return new ImportedFileInfo
                    {FilePath = filePath, LastModified = info.LastWriteTimeUtc, Size = info.Length};
            }
            catch (Exception e)
            {
                LogSessions.Import.LogExceptionUnique("in GetImportedFileInfo", e, null, Level.Warning);
                return null;
            }
        }
    }
}
