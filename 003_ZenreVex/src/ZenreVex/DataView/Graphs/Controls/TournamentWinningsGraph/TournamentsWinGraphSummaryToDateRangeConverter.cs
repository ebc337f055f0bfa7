/*
 * Formats a TournamentWinGraphSummary as "start - end" using day.month.year dates for display.
 */
using System;
using System.Globalization;
using Common;

namespace ZenreVex.DataView;

public class TournamentsWinGraphSummaryToDateRangeConverter : MarkupConverter
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Anything that is not a summary, including null, yields null, so nothing is shown.
        if (!(value is TournamentWinGraphSummary summary))
        {
            return null;
        }

        return string.Format("{0} - {1}", summary.DateStarts.ToString("dd.MM.yyyy"), summary.DateEnds.ToString("dd.MM.yyyy"));
    }
}
