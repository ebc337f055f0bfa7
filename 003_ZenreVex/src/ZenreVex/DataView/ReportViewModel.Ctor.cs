using System.Runtime.CompilerServices;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.DataView.Reports;

namespace ZenreVex.DataView
{
    public abstract partial class ReportViewModel
    {
        /// <summary>
        /// For the reports that set their type, date range and filters themselves (what the implicit constructor did before).
        /// </summary>
        protected ReportViewModel()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ReportViewModel(ReportTypes type, bool isTourney, PlayersStatisticsData psd)
        {
            Type = type;
            IsTourney = isTourney;
            Psd = psd;
            ReportDateRange dateRange = ConfigReports.I.GetDateRange(type, isTourney);
            DateRangeDialog = new ReportDateRangeViewModel();
            DateRangeDialog.SetModel(dateRange);
            DateRangeDialog.LastAppliedDateRange = dateRange;
            DateRangeDialog.DateRangeChanged += OnDateRangeChanged;
            FilterState = new ReportFilterStateViewModel(this, ReportFiltersState.Load(ConfigReports.I.GetLastFiltersInfo(type, isTourney)));
        }
    }
}
