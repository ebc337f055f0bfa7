using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Common
{
    /// <summary>String helpers of the Common library.</summary>
    public static partial class StringExtensions
    {
        /// <summary>The text's lines ("strokes"), without their line breaks.</summary>
        public static List<string> GetStrokes(this string text)
        {
            return text.Split('\n').Select(x => x.TrimEnd('\r')).ToList();
        }

        public static List<string> GetStrokes(this StringBuilder text)
        {
            return text.ToString().GetStrokes();
        }

        /// <summary>The text without its first line.</summary>
        public static string RemoveFirstStroke(this string text)
        {
            int index = text.IndexOf('\n');
            return index < 0 ? string.Empty : text.Substring(index + 1);
        }

        public static int ToInt(this string text)
        {
            return int.Parse(text.Trim(), CultureInfo.InvariantCulture);
        }

        public static string RemoveChar(this string text, char c)
        {
            return text.Replace(c.ToString(), string.Empty);
        }

        public static string RemoveSpaces(this string text)
        {
            return new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        public static string CutLastChar(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : text.Substring(0, text.Length - 1);
        }

        /// <summary>The text without a leading byte order mark.</summary>
        public static string RemoveBOM(this string text)
        {
            return text != null && text.Length > 0 && text[0] == '\uFEFF' ? text.Substring(1) : text;
        }

        /// <summary>The text between the first occurrence of start and the next occurrence of end after it;
        /// null when start is missing, up to the end when end is missing.</summary>
        public static string BetweenFirstAndNext(this string text, string start, string end)
        {
            return text.BetweenFirstAndNext(start, end, 0);
        }

        /// <summary>The text after the first occurrence of the marker; null when it is missing.</summary>
        public static string FromFirstToEnd(this string text, string marker)
        {
            int index = text.IndexOf(marker, StringComparison.Ordinal);
            return index < 0 ? null : text.Substring(index + marker.Length);
        }

        /// <summary>The text after the last occurrence of the marker; null when it is missing.</summary>
        public static string FromLastToEnd(this string text, string marker)
        {
            int index = text.LastIndexOf(marker, StringComparison.Ordinal);
            return index < 0 ? null : text.Substring(index + marker.Length);
        }

        public static int CountOf(this string text, char c)
        {
            return text.Count(x => x == c);
        }

        public static string ReplaceFirst(this string text, string oldValue, string newValue)
        {
            int index = text.IndexOf(oldValue, StringComparison.Ordinal);
            return index < 0 ? text : text.Substring(0, index) + newValue + text.Substring(index + oldValue.Length);
        }

        public static bool IsValidGuid(this string text)
        {
            return Guid.TryParse(text, out _);
        }

        public static bool EndsWithInteger(this string text)
        {
            return !string.IsNullOrEmpty(text) && char.IsDigit(text[text.Length - 1]);
        }

        /// <summary>The first number in the text ("$1,050.50" gives 1050.5); 0 when there is none.</summary>
        public static double ParseDouble(this string text)
        {
            Match match = Regex.Match(text ?? string.Empty, @"\d[\d,]*(\.\d+)?");
            return match.Success ? double.Parse(match.Value.Replace(",", string.Empty), CultureInfo.InvariantCulture) : 0;
        }
    }
}
