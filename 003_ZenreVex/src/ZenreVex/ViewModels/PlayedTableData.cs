/*
 * Holds a table window's handle, telemetry and open and close times, and tests whether a moment
 * falls within that open span.
 */
using System;

namespace ZenreVex.Hud
{
    public class PlayedTableData
    {
        public IntPtr Hwnd;
        public TableTelemetryData TelemetryData;
        public DateTime OpenedDate;
        public DateTime ClosedDate;

        /// <summary>
        /// Both bounds shift 10 ms earlier, and a default ClosedDate means no upper bound, so any
        /// time from OpenedDate minus 10 ms onward counts.
        /// </summary>
        public bool WasOpened(DateTime dateTime)
        {
            return OpenedDate.AddMilliseconds(-10) <= dateTime &&
                   (ClosedDate == default(DateTime) || dateTime < ClosedDate.AddMilliseconds(-10));
        }
    }
}
