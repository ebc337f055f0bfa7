/*
 * Reads a number from text, optionally starting just after the first ordinal match of a marker, by
 * moving a StringReader to that index and letting it parse.
 */
using ZenreVex.ParseAndProcess.Parsers;

namespace ZenreVex.Common
{
    public static class StringExtensions
    {
        public static double ReadDouble(this string str, string startingStr)
        {
            return ReadDouble(str, 0, startingStr);
        }

        public static double ReadDouble(this string str, int startingIndex = 0, string startingStr = null)
        {
            if (startingIndex == 0 && startingStr != null)
            {
                // The marker is searched for only when no index is given, and a missing marker
                // yields 0. E.g. "Pot: 12.5" with "Pot: " starts reading at index 5.
                startingIndex = str.IndexOf(startingStr, startingIndex, System.StringComparison.Ordinal);
                if (startingIndex == -1)
                    return 0;
                startingIndex += startingStr.Length;
            }

            return new StringReader(str)
                .SkipTo(startingIndex)
                .ReadDouble();
        }
    }
}
