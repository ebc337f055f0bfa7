/*
 * Describes a report's time filter as preset flags, hour and day counts and explicit start and end
 * dates, serialized with protobuf, and turns it into a concrete DateRange measured from the
 * current local time. GetDateRange checks the flags in a fixed order and returns the range for the
 * first one that is set, or null when none is. Hits and Intersects both build on it and treat a
 * null range as matching everything. Equals compares every serialized field.
 */
#region

using System;
using Common;
using ProtoBuf;

#endregion

namespace ZenreVex.DataView
{
    [ProtoContract]
    public class ReportDateRange : IEquatable<ReportDateRange>
    {
        /// <summary>
        /// The ProtoMember numbers are the protobuf wire tags, so renumbering them would stop data
        /// serialized earlier from reading back into the same properties.
        /// </summary>
        [ProtoMember(1)] public bool AllTime { get; set; }
        [ProtoMember(2)] public bool Today { get; set; }
        [ProtoMember(3)] public bool Yesterday { get; set; }
        [ProtoMember(4)] public bool ThisWeek { get; set; }
        [ProtoMember(5)] public bool LastWeek { get; set; }
        [ProtoMember(6)] public bool ThisMonth { get; set; }
        [ProtoMember(7)] public bool LastMonth { get; set; }
        [ProtoMember(8)] public bool ThisYear { get; set; }
        [ProtoMember(9)] public bool LastYear { get; set; }
        [ProtoMember(10)] public bool IsLastHoursSelected { get; set; }
        [ProtoMember(11)] public bool IsLastDaysSelected { get; set; }
        [ProtoMember(12)] public bool IsSpecificDatesSelected { get; set; }
        [ProtoMember(13)] public int LastHoursCount { get; set; }
        [ProtoMember(14)] public int LastDaysCount { get; set; }
        [ProtoMember(15)] public DateTime DateStarts { get; set; }
        [ProtoMember(16)] public DateTime DateEnds { get; set; }

        public bool Hits(DateTime date)
        {
            // With no flag set the range is null, and the null-coalescing default makes every date
            // pass.
            return GetDateRange()?.Contains(date) ?? true;
        }

        public bool Intersects(DateTime dateStart, DateTime dateEnd)
        {
            DateRange dateRange = GetDateRange();
            return dateRange == null || dateRange.Intersects(dateStart, dateEnd);
        }

        public DateRange GetDateRange()
        {
            // Reading the clock once gives each relative range's start and end the same instant.
            DateTime dateNow = DateTime.Now;
            if (Today)
            {
                return new DateRange(DateTime.Today, dateNow);
            }
            if (Yesterday)
            {
                // Runs from midnight yesterday to midnight today.
                return new DateRange(DateTime.Today.AddDays(-1), DateTime.Today);
            }
            if (ThisWeek)
            {
                return new DateRange(dateNow.StartOfWeek(DayOfWeek.Monday), dateNow);
            }
            if (LastWeek)
            {
                // A rolling seven days ending now, not the previous calendar week: on a Thursday
                // at noon it starts the Thursday before at noon.
                return new DateRange(dateNow.AddDays(-7), dateNow);
            }
            if (ThisMonth)
            {
                return new DateRange(new DateTime(dateNow.Year, dateNow.Month, 1), dateNow);
            }
            if (LastMonth)
            {
                // Also rolling: at noon on the 20th it starts at noon on the 20th of the previous
                // month.
                return new DateRange(dateNow.AddMonths(-1), dateNow);
            }
            if (ThisYear)
            {
                return new DateRange(new DateTime(dateNow.Year, 1, 1), dateNow);
            }
            if (LastYear)
            {
                return new DateRange(dateNow.AddYears(-1), dateNow);
            }
            if (IsLastHoursSelected)
            {
                // For example, with a count of 5 at 14:00 the range is 09:00 to 14:00.
                return new DateRange(dateNow.AddHours(-LastHoursCount), dateNow);
            }
            if (IsLastDaysSelected)
            {
                return new DateRange(dateNow.AddDays(-LastDaysCount), dateNow);
            }
            if (IsSpecificDatesSelected)
            {
                // Seconds are not checked, so an end at 00:00:30 is also extended, to 00:00:30 on
                // the next day.
                if (DateEnds.Hour == 0 && DateEnds.Minute == 0) //include day end
                {
                    // An end of midnight on the 10th becomes midnight on the 11th, so the whole of
                    // the 10th falls inside the range.
                    return new DateRange(DateStarts, DateEnds.AddDays(1));
                }
                return new DateRange(DateStarts, DateEnds);
            }
            // AllTime is checked last, so any other flag set alongside it takes precedence.
            if (AllTime)
            {
                return new DateRange(DateTime.MinValue, DateTime.MaxValue);
            }
            return null;
        }

        public bool Equals(ReportDateRange other)
        {
            if (LastHoursCount == other.LastHoursCount &&
                LastDaysCount == other.LastDaysCount &&
                DateStarts == other.DateStarts &&
                DateEnds == other.DateEnds &&
                IsSpecificDatesSelected == other.IsSpecificDatesSelected &&
                AllTime == other.AllTime &&
                Today == other.Today &&
                Yesterday == other.Yesterday &&
                ThisWeek == other.ThisWeek &&
                LastWeek == other.LastWeek &&
                ThisMonth == other.ThisMonth &&
                LastMonth == other.LastMonth &&
                ThisYear == other.ThisYear &&
                LastYear == other.LastYear &&
                IsLastHoursSelected == other.IsLastHoursSelected &&
                IsLastDaysSelected == other.IsLastDaysSelected)
                return true;
            return false;
        }
    }
}
