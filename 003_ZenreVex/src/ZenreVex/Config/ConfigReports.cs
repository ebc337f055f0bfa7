/*
 * Keeps the report screen's remembered state, loaded once and shared through I. Filters and date
 * ranges are stored per report type in separate dictionaries for cash and tournament reports. In
 * each get/set pair, a bool argument picks which of the two dictionaries is used. Alongside these
 * it records the selected alias id, the last selected player and a count limit for remembered
 * filters.
 */
using Common;
using ZenreVex.DataView;
using ZenreVex.DataView.Reports;
using ZenreVex.Poker;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace ZenreVex.Config {
  [Serializable]
  [ProtoContract]
  public partial class ConfigReports : global::Common.SingleFileObject<ConfigReports> {

    private static ConfigReports config;

    public static ConfigReports I {
      get {
        if (config == null)
           config = new ConfigReports().Load();
        return config;
      }
    }


    public const string ReportFilterFileExtension = ".repf";

    [ProtoMember(1, IsRequired = true)]
    public bool IsCashReportsSelected = false;

    [ProtoMember(2)]
    public Dictionary<ReportTypes, ReportFiltersStateInfo> CashReportFilters;

    [ProtoMember(3)]
    public Dictionary<ReportTypes, ReportFiltersStateInfo> TournamentsReportFilters;

    [ProtoMember(4)]
    public int LastSelectedAliasId;

    [ProtoMember(5)]
    public NicknameRoom? LastSelectedPlayer;

    [ProtoMember(6)]
    public Dictionary<ReportTypes, ReportDateRange> CashReportDateRanges;

    [ProtoMember(7)]
    public Dictionary<ReportTypes, ReportDateRange> TournamentsReportDateRanges;

    [ProtoMember(8)]
    public int MaxLastFiltersCount;


    /// <summary>
    /// пока не используется
    /// </summary>
    public bool ToBuildReportOn(NicknameRoom nicknameRoom) {
      // Always returns false, whatever player is passed.
      return false;
    }


    /// <summary>
    /// When the chosen dictionary has no range for the type, a fallback covering all time and
    /// ending now is built. The fallback is not stored, so each such call gets a fresh one until
    /// SetDateRange saves a range.
    /// </summary>
    public ReportDateRange GetDateRange(ReportTypes reportType, bool isTournamentReport) {
      var temp = isTournamentReport ?  TournamentsReportDateRanges : CashReportDateRanges;

      var range = temp.GetValue(reportType);
      if (range == null) {
        range = new ReportDateRange();
        range.AllTime = true;
        range.DateEnds = DateTime.Now;
      }

      return range;
    }

    /// <summary>
    /// The range goes under reportType in the cash or tournament dictionary, as isTournamentReport
    /// selects.
    /// </summary>
    public void SetDateRange(ReportTypes reportType, ReportDateRange reportDateRange, bool isTournamentReport) {
      var temp = isTournamentReport ? TournamentsReportDateRanges : CashReportDateRanges;
      temp.AddOrSet(reportType, reportDateRange);
    }


    /// <summary>
    /// Unlike GetDateRange, no default is built here. Whatever GetValue yields for a missing type,
    /// null included, reaches the caller.
    /// </summary>
    public ReportFiltersStateInfo GetLastFiltersInfo(ReportTypes reportType, bool isTourney) {
      if (!isTourney)
        return CashReportFilters.GetValue(reportType);
      return TournamentsReportFilters.GetValue(reportType);
    }

    /// <summary>
    /// The argument order differs from SetDateRange: isTourney comes before the value.
    /// </summary>
    public void SetLastFiltersInfo(ReportTypes reportType, bool isTourney, ReportFiltersStateInfo filtersStateInfo) {
      if (isTourney) {
        TournamentsReportFilters.AddOrSet(reportType, filtersStateInfo);
      } else {
        CashReportFilters.AddOrSet(reportType, filtersStateInfo);
      }
    }
  }
}
