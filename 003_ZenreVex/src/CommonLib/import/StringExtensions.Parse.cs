using System;

namespace Common
{
    /// <summary>String helpers of the hand history readers.</summary>
    public static partial class StringExtensions
    {
        /// <summary>The text between the first occurrence of start at or after startIndex and the next occurrence of end
        /// after it; null when start is missing, up to the end when end is missing.</summary>
        public static string BetweenFirstAndNext(this string text, string start, string end, int startIndex)
        {
            int from = text.IndexOf(start, Math.Max(startIndex, 0), StringComparison.Ordinal);
            if (from < 0)
                return null;

            from += start.Length;
            int to = text.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? text.Substring(from) : text.Substring(from, to - from);
        }

        /// <summary>The xml nodes of the text inside one &lt;root&gt; node, so that it parses as a document.</summary>
        public static string PackIntoRootNode(this string xml)
        {
            return "<root>" + xml + "</root>";
        }

        /// <summary>The text inside one node of the name given: &lt;name&gt;text&lt;/name&gt;.</summary>
        public static string PackIntoXmlNode(this string xml, string nodeName)
        {
            return "<" + nodeName + ">" + xml + "</" + nodeName + ">";
        }
    }
}
