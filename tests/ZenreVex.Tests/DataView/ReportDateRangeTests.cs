using System;
using ZenreVex.Config;
using ZenreVex.DataView;
using Xunit;

namespace ZenreVex.Tests.DataView
{
	public class ReportDateRangeTests
	{
		[Fact]
		public void SpecificDatesEndingAtMidnightTakeTheWholeLastDay()
		{
			var range = new ReportDateRange
			{
				IsSpecificDatesSelected = true,
				DateStarts = new DateTime(2024, 3, 1),
				DateEnds = new DateTime(2024, 3, 5),
			};

			Assert.True(range.Hits(new DateTime(2024, 3, 5, 22, 0, 0)));
			Assert.False(range.Hits(new DateTime(2024, 3, 6, 0, 30, 0)));
			Assert.False(range.Hits(new DateTime(2024, 2, 29, 23, 0, 0)));
			Assert.True(range.Intersects(new DateTime(2024, 2, 28), new DateTime(2024, 3, 2)));
			Assert.True(range.Intersects(new DateTime(2024, 2, 28), new DateTime(2024, 3, 9)));
		}

		[Fact]
		public void ThisWeekStartsOnMonday()
		{
			var range = new ReportDateRange { ThisWeek = true }.GetDateRange();

			Assert.Equal(DayOfWeek.Monday, range.StartDate.DayOfWeek);
			Assert.Equal(TimeSpan.Zero, range.StartDate.TimeOfDay);
			Assert.True(DateTime.Now - range.StartDate < TimeSpan.FromDays(7));
		}

		[Fact]
		public void NoChoiceMeansNoLimit()
		{
			var range = new ReportDateRange();

			Assert.Null(range.GetDateRange());
			Assert.True(range.Hits(new DateTime(1999, 1, 1)));
		}

		[Fact]
		public void AFreshInstallsReportShowsAllTimeAndAMonthToPickFrom()
		{
			// a report's range as ReportViewModel makes it when nothing is saved for the report yet
			var dialog = new ReportDateRangeViewModel();
			dialog.SetModel(new ConfigReports().GetDateRange(ReportTypes.Results, false));
			Assert.True(dialog.GetModel().Hits(new DateTime(2000, 1, 1)));

			// the "From" choice, as the window's radio buttons set it
			dialog.AllTime = false;
			dialog.IsSpecificDatesSelected = true;
			Assert.Equal(DateTime.Today.AddMonths(-1), dialog.SelectedDateStart);
			Assert.Equal(DateTime.Today.AddDays(1), dialog.SelectedDateEnd);
		}
	}
}
