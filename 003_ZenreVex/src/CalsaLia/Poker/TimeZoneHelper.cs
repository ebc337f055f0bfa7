/*
 * Rewrites time-zone abbreviations inside a date string into numeric UTC offsets. A single static
 * table maps each abbreviation to an offset. ReplaceTimeZoneAbbr applies plain substring
 * replacement to the input once for each pair in turn, and each replacement works on the output of
 * the one before it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Poker
{
    public class TimeZoneHelper
    {
        /// <summary>
        /// Keys are matched as case-sensitive substrings, and several short keys sit inside longer
        /// ones: ET is inside CET, EET and WET, and CT is inside CCT. This is why the replacement
        /// order below matters. Values contain only digits, signs and colons, so a later key can
        /// never match text that an earlier replacement produced.
        /// </summary>
        private static readonly Dictionary<string, string> timeZonesNames = new Dictionary<string, string>
                                                                                {
                                                                                    {"UTC", "+0:00"},
                                                                                    {"HST", "-10:00"},
                                                                                    {"AKT", "-09:00"},
                                                                                    {"PT", "-08:00"},
                                                                                    {"MT", "-07:00"},
                                                                                    {"CT", "-06:00"},
                                                                                    {"ET", "-05:00"},
                                                                                    {"AT", "-04:00"},
                                                                                    {"NT", "-03:00"},
                                                                                    {"ART", "-02:00"},
                                                                                    {"BRT", "-01:00"},
                                                                                    {"WET", "+0:00"},
                                                                                    {"CET", "+01:00"},
                                                                                    {"EET", "+02:00"},
                                                                                    {"MSK", "+04:00"},
                                                                                    {"IST", "+04:30"},
                                                                                    {"CCT", "+08:00"},
                                                                                    {"JST", "+09:00"},
                                                                                    {"AWST", "+08:00"},
                                                                                    {"ACST", "+09:30"},
                                                                                    {"AEST", "+10:00"},
                                                                                    {"NZT", "+12"}
                                                                                };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReplaceTimeZoneAbbr(string dateStr)
        {
            // Sorting by key length, longest first, replaces three- and four-letter abbreviations
            // before the two-letter keys they contain. For example, "12:00 CET" becomes "12:00
            // +01:00", whereas replacing ET first would leave "12:00 C-05:00". The sort is stable,
            // so keys of equal length keep the table's enumeration order. A null dateStr throws
            // NullReferenceException on the first Replace.
            return timeZonesNames.OrderByDescending(kv => kv.Key.Length).Aggregate(dateStr, (current, kv) => current.Replace(kv.Key, kv.Value));
        }
    }
}
