using System.Collections.Generic;
using ZenreVex.DataView;
using ZenreVex.DataView.Reports;

namespace ZenreVex.Config {
  public partial class ConfigReports {

    /// <summary>
    /// No report's date range or filters kept yet. Protobuf fills the dictionaries it finds here, so settings saved
    /// with none of a kind load with an empty dictionary, which GetDateRange/SetLastFiltersInfo read and write.
    /// The last-filters list keeps as many files as the other last-used lists keep players and colours
    /// (ConfigPlayerDialog.MaxPlayersToKeep, ConfigColorPicker.MaxColorsToKeep); a saved count replaces it.
    /// </summary>
    public ConfigReports() {
      CashReportFilters = new Dictionary<ReportTypes, ReportFiltersStateInfo>();
      TournamentsReportFilters = new Dictionary<ReportTypes, ReportFiltersStateInfo>();
      CashReportDateRanges = new Dictionary<ReportTypes, ReportDateRange>();
      TournamentsReportDateRanges = new Dictionary<ReportTypes, ReportDateRange>();
      MaxLastFiltersCount = 10;
    }
  }
}
