using System;

namespace Common
{
    public class DateRange
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public TimeSpan TimeSpan => EndDate - StartDate;

        public DateRange()
        {
        }

        public DateRange(DateTime startDate, DateTime endDate)
        {
            StartDate = startDate;
            EndDate = endDate;
        }

        public bool Contains(DateTime date)
        {
            return date >= StartDate && date <= EndDate;
        }

        public bool Intersects(DateTime startDate, DateTime endDate)
        {
            return startDate <= EndDate && endDate >= StartDate;
        }
    }
}
