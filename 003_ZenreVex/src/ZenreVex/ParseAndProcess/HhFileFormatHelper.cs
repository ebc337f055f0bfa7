/*
 * Decides from a path's ending whether a file is one of the supported formats, .txt or .xml, with
 * a case-sensitive comparison.
 */
namespace ZenreVex.ParseAndProcess
{
    public class HhFileFormatHelper
    {
        public static readonly string SupportedFormatsString = "*.txt, *.xml";


        public static bool HasSupportedHhFileFormat(string filePath)
        {
            return filePath.EndsWith(".txt") || filePath.EndsWith(".xml");
        }
    }
}
