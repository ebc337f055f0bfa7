using System;
using System.Globalization;

namespace Common
{
    /// <summary>The date-time text the program writes into and reads back from PostgreSQL.</summary>
    public static class DateTimeHelper
    {
        /// <summary>.NET format of timestamps written into SQL text and key_value.</summary>
        public const string Format_yyyy_mm_dd_H_mm_ss = "yyyy-MM-dd H:mm:ss";

        /// <summary>to_char format giving back a timestamp in the form <see cref="Parse"/> reads.</summary>
        public const string SelectPgFormat = "YYYY-MM-DD HH24:MI:SS";

        public static DateTime Parse(string value)
        {
            return DateTime.ParseExact(value, Format_yyyy_mm_dd_H_mm_ss, CultureInfo.InvariantCulture);
        }

        public static DateTime Min(DateTime first, DateTime second)
        {
            return first < second ? first : second;
        }

        public static DateTime Max(DateTime first, DateTime second)
        {
            return first > second ? first : second;
        }
    }
}
