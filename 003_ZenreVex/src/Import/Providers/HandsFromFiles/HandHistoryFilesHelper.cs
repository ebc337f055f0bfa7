/*
 * Checks for a .txt or .xml ending; the check is case-sensitive, so "a.TXT" gives false.
 */
namespace ZenreVex.Import.Providers.HandsFromFiles
{
    public class HandHistoryFilesHelper
    {
        public static bool HasHandHistoryFileExtension(string file)
        {
            return file.EndsWith(".txt") || file.EndsWith(".xml");
        }
    }
}
