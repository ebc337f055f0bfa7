/*
 * Formats a WinGraphSummary's played time as localized active text in whole hours and leftover
 * minutes: 1 day 3 h 5 min gives TotalHours 27.08, cut to 27, and Minutes 5.
 */
using System;
using System.Globalization;
using Common;
using ZenreVex.Properties;

namespace ZenreVex.DataView
{
    public class WinSummaryToActiveTimeConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var winSummary = (WinGraphSummary)value;
            return
                $"{Properties.Common.Active} {(int)winSummary.TimePlayed.TotalHours}{Properties.Common.HoursAbbreviation} {winSummary.TimePlayed.Minutes}{Properties.Common.MinutesAbbreviation}";
        }
    }
}
