/*
 * Keeps only file paths ending in .txt or .xml; the suffix check is case-sensitive.
 */
namespace ZenreVex.Common.Extensions
{
    using System.Collections.Generic;
    using System.Linq;

    public static class LinqExtensions
    {
        public static IEnumerable<string> WithHandHistoryFilesExtensions(this IEnumerable<string> files)
        {
            return files.Where(x => x.EndsWith(".txt") || x.EndsWith(".xml"));
        }
    }
}
