/*
 * Converts between date strings, DateTime values and ushort day codes, and formats how old a date
 * is. ToDate returns DateTime.MinValue when it fails, and GetDaysString turns that value into
 * null. ToDateTime and IncrementDays both read the year offset from the bits above the lowest
 * three, while ToDateHash uses a decimal year*1000+day form.
 */
using System;
using System.Globalization;

namespace ZenreVex.Common
{
  public static class DateExtensions
  {
    public static DateTime ToDate(this string dateStr)
    {
      DateTime result;

      // Tries the full date-time pattern first, then the date-only one; a null provider means the
      // current culture's separators apply.
      if (DateTime.TryParseExact(dateStr, "dd/MM/yyyy HH:mm:ss", null, DateTimeStyles.None, out result))
      {
      }
      else if (DateTime.TryParseExact(dateStr, "dd/MM/yyyy", null, DateTimeStyles.None, out result))
      {
      }
      else
      {
        // Null or unmatched input gives DateTime.MinValue.
        result = default;
      }

      return result;
    }

    public static string ToShortDateBy1Year(this DateTime date)
    {
      var days = (DateTime.Now - date).TotalDays;
      // A date at least 365 days old shows the culture's short date. A newer one shows day/month
      // without padding, e.g. 5/3.
      if (days >= 365)
        return date.ToShortDateString();

      return $"{date.Day}/{date.Month}";
    }

    /// <summary>
    /// Gets hash of date
    /// It's number represents year, day:
    /// (year - 2010) * 1000 + day of year
    /// </summary>
    public static ushort ToDateHash(this DateTime datetime)
    {
      // For 1 Feb 2015: (2015-2010)*1000+32 = 5032.
      return (ushort)((datetime.Year - 2010) * 1000 + datetime.DayOfYear);
    }

    /// <summary>
    /// Increments bits of days
    /// </summary>
    public static ushort IncrementDays(this ushort date, ushort daysToincrement)
    {
      var days = BitHelper.GetBits(date, 3, 0);
      var year = date >> 3;
      days += daysToincrement;
      // Every year counts as 365 days, and only one wrap is applied; a sum of 370 becomes 5 in the
      // next year.
      if (days > 365)
      {
        days -= 365;
        year++;
      }

      date = (ushort)BitHelper.PushBits(year, days, 3);
      return date;
    }

    public static DateTime ToDateTime(this ushort date)
    {
      // An offset of 5 gives 1 Jan 2015 plus the stored number of days.
      return new DateTime(2010 + (date >> 3), 1, 1).Add(new TimeSpan(BitHelper.GetBits(date, 3, 0), 0, 0, 0));
    }

    /// <summary>
    /// Gets ago string from datetime
    /// </summary>
    public static string GetDaysString(this DateTime date)
    {
      if (date == DateTime.MinValue)
        return null;

      var agoTimeSpan = DateTime.Now - date;
      var agoDays = agoTimeSpan.TotalDays;
      // A future date gives a negative count, so it also reads "today".
      if (agoDays < 1)
        return "today";
      if (agoDays < 2)
        return "yesterday";
      // 45.6 days reads "46 d. ago"; Math.Round rounds halves to even.
      if (agoDays < 90)
        return Math.Round(agoDays) + " d. ago";

      agoTimeSpan = DateTime.Now - date;
      // From 90 days on, the count is in 30-day months: 120 days gives "4 m. ago".
      return Math.Round(agoTimeSpan.TotalDays / 30) + " m. ago";
    }
  }
}
