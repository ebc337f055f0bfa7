/*
 * Shared types for the data view layer. It defines the enums for report kinds, graph themes and
 * amount units, and a struct pairing an int with an amount. The interfaces cover report updating,
 * grouping report hands and tournament summaries, several filter-change observers, row-title
 * conversion, session loading, unchecked-hand tracking, scroll notification, currency holders and
 * saving or loading report filter files. Every member here is a declaration; the behavior lives in
 * the implementing classes.
 */
using ZenreVex.DataView.Reports;
#pragma warning disable 1591
namespace ZenreVex.DataView
{
    using System;
    using System.Collections.Generic;
    using ZenreVex.Model;
    using ZenreVex.Database;
    using ZenreVex.DataView.Services;
    using ZenreVex.ParseAndProcess;
    using ZenreVex.Hud;

    public enum ReportTypes
    {
        Positions,
        PositionsFullRing,
        Rooms,
        MultiTable,
        Results,
        FishCount,
        StackSizes,
        Graphs,
        BbAmount,
        BuyIns,
        TournamentsResults,
        LastTournaments
    }

    public enum GraphThemes
    {
        Dark,
        Light
    }

    /// <summary>
    /// Mixes three real currencies with two non-monetary units, Chip and BigBlind, so an amount
    /// tagged with this enum is not always money.
    /// </summary>
    public enum AmountUnits
    {
        USD,
        EUR,
        GBP,
        Chip,
        BigBlind
    }

    /// <summary>
    /// A report is refreshed by passing the player's report data to Update. CancelUpdating is the
    /// separate way to abort a refresh, and IsUpdated can be both read and set from outside.
    /// </summary>
    public interface IReport
    {
        ReportTypes Type { get; set; }
        void Update(DataModel.PlayerReportData playerReportData);
        void CancelUpdating();
        Boolean IsUpdated { get; set; }

    }

    public struct TournamentWinningsVector
    {
        public int X;
        public double Amount;
    }

    /// <summary>
    /// The group comes back as a plain object, so each policy chooses its own key type, and callers
    /// can only compare keys by object equality unless they know the policy.
    /// </summary>
    public interface IReportGroupPolicy
    {
        object GetGroup(DataModel.ReportHandData reportHandData);
    }

    public interface IFilterActionRowViewModel
    {
        List<string> Actions { get; }
    }

    public interface IReportFilterChangedObserver
    {
        void OnReportFilterChanged(ReportFilter reportFilter);
    }

    public interface ITournamentFilterChangedObserver
    {
        void OnTournamentFilterChanged(TournamentInfoFilter filter);
    }

    /// <summary>
    /// Like IReportGroupPolicy but for tournaments: it needs both the player's summary and the
    /// tournament info to choose a group.
    /// </summary>
    public interface ITournamentSummaryGroupPolicy
    {
        object GetGroup(DataModel.PlayerTournamentSummary summary, Poker.TournamentInfo tournamentInfo);
    }

    public interface IReportHandDataFilterChangedObserver
    {
        void OnReportHandDataFilterChanged(ReportHandDataFilter filter);
    }

    public interface IReportFiltersStateChangedObserver
    {
        /// <summary>
        /// If a caller omits requiresDataUpdate it is passed as true, so only callers that
        /// explicitly pass false signal a state change without a data update.
        /// </summary>
        void OnReportFiltersStateChanged(ZenreVex.DataView.Reports.ReportFiltersStateInfo state, bool requiresDataUpdate = true);
    }

    /// <summary>
    /// CanConvert lets a converter declare which row titles it handles, and Convert turns an
    /// accepted title object into display text.
    /// </summary>
    public interface IReportRowTitleConverter
    {
        string Convert(object rowTitle);
        bool CanConvert(object rowTitle);
    }

    public interface ISessionsViewModel
    {
        /// <summary>
        /// Load is asynchronous and returns a Task; IsLoaded is read-only, so only the
        /// implementation decides when loading counts as finished.
        /// </summary>
        System.Threading.Tasks.Task Load();
        Boolean IsLoaded { get; }
    }

    /// <summary>
    /// Works per player (NicknameRoom). Besides the count and the list of unchecked hands, it
    /// raises UncheckedHandsCountChanged so listeners need not poll, and SetAllHandsChecked clears
    /// the player's set in one call.
    /// </summary>
    public interface IUncheckedHandsService
    {
        int GetUncheckedHandsCount(Poker.NicknameRoom player);
        IEnumerable<Hand> GetUncheckedHands(Poker.NicknameRoom player);
        event Action<UncheckedHandsCountChangedEventArgs> UncheckedHandsCountChanged;
        void SetAllHandsChecked(Poker.NicknameRoom player);
    }

    public interface IVerticalScrollingObserver
    {
        /// <summary>
        /// Receives the full extent height, the current vertical offset and the viewport height.
        /// These three values are enough to work out, for example, whether the view is scrolled to
        /// the bottom: offset plus viewport equal to the extent.
        /// </summary>
        void OnVerticalScroll(double extentheight, double verticalOffset, double viewportHeight);
    }

    public interface IHasCurrency
    {
        Poker.Currencies Currency { get; set; }
    }
}

namespace ZenreVex.DataView.Reports
{
    /// <summary>
    /// Saves a ReportFilterFileInfo, and Load takes a path and returns that filter file info.
    /// </summary>
    public interface IReportFilterSaveLoad
    {
        void Save(DataView.Reports.ReportFilterFileInfo filter);
        DataView.Reports.ReportFilterFileInfo Load(string path);
    }
}

namespace ZenreVex.DataView.Reports
{
    /// <summary>
    /// Exposes the current report filter together with the path of the file it belongs to.
    /// </summary>
    public interface IActiveReportFilterProvider
    {
        ReportFilter ActiveFilter { get; }
        string ActiveFilterFilePath { get; }
    }
}
#pragma warning restore 1591
