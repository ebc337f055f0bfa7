/*
 * Tracks the report filter state behind a filter popup: the filter last applied, the saved filter
 * file it came from (if any), the editable filter view model, and a list of removable cells, one
 * for each setting that differs from a default ReportFilter. Changes come in through the apply and
 * reset commands, cell removal, closing the popup and the handlers for loaded, saved and changed
 * filter files. All of them end in SetFilter. SetFilter compares the new filter with
 * lastAppliedFilter through IsFilterDirty, rebuilds the cells, updates ActiveFilter and the view
 * model, and sends a state snapshot to the observer. The isApplyingFilter, isResettingFilter and
 * isRemovingFilterCell flags are set only while a command runs, so that closing the popup and
 * SetFilter do not redo work the command is already doing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Common;
using ZenreVex.DataView.Reports;
using ZenreVex.Poker;
using ZenreVex.Properties;
using Microsoft.Practices.Prism;

namespace ZenreVex.DataView
{
    using Poker = ZenreVex.Properties.Poker;

    public partial class ReportFilterStateViewModel : ObservableObject, IActiveReportFilterProvider
    {
        /// <summary>
        /// Told after each filter change that gets past the checks in SetFilter, with the state
        /// snapshot and true.
        /// </summary>
        private readonly IReportFiltersStateChangedObserver reportFiltersStateChangedObserver;
        /// <summary>
        /// Created once and then reused; GetReportFiltersStateInfo overwrites its fields on each
        /// call, so every notification passes the same object.
        /// </summary>
        private ReportFiltersStateInfo reportFiltersStateInfo;

        /// <summary>
        /// Set by ResetFilterCall for its whole duration so the popup close it causes does not
        /// start an apply.
        /// </summary>
        private bool isResettingFilter;
        /// <summary>
        /// Set by ApplyFilterCall; stops the close handler from recursing and tells SetFilter not
        /// to push the model back into the view model the user just edited.
        /// </summary>
        private bool isApplyingFilter;
        /// <summary>
        /// Set by RemoveFilterCell; tells SetFilter to keep the current cell list, from which the
        /// removed cell was already taken out.
        /// </summary>
        private bool isRemovingFilterCell;

        /// <summary>
        /// The comparison baseline for IsFilterDirty, holding the result of CloneByProto on the
        /// last filter SetFilter accepted. Null means no filter has been applied yet or the last
        /// one applied was null.
        /// </summary>
        private ReportFilter lastAppliedFilter;
        /// <summary>
        /// Saved filter file whose filter is active; null means the applied filter, if any, is a
        /// custom one.
        /// </summary>
        private ReportFilterFileInfo activeFileFilter;

        private ReportFilterViewModel reportFilter;
        private ObservableCollection<ReportFilterCellViewModel> filterCells;

        private ReportFilterFileDialogViewModel fileDialog;
        private ReportLastFiltersDialogViewModel lastFiltersDialog;

        private bool isPopupOpened;

        /// <summary>
        /// True both for a custom filter and when no filter is applied at all.
        /// </summary>
        public bool IsCustomFilterSelected => ActiveFileFilter == null;

        public ReportFilterFileInfo ActiveFileFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => activeFileFilter;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Runs only when the value differs by !=. On a change it raises the event and
                // tells the last-filters dialog which file is now active.
                if (activeFileFilter != value)
                {
                    activeFileFilter = value;
                    RaisePropertyChanged(nameof(ActiveFileFilter));
                    HandleActiveFilterFileChanged(value);
                }
            }
        }

        public ReportFilterViewModel ReportFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => reportFilter;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                reportFilter = value;
                RaisePropertyChanged(nameof(ReportFilter));
            }
        }

        public ObservableCollection<ReportFilterCellViewModel> FilterCells
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => filterCells;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                filterCells = value;
                RaisePropertyChanged(nameof(FilterCells));
            }
        }

        public ReportFilterFileDialogViewModel FileDialog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => fileDialog;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fileDialog = value;
                RaisePropertyChanged(nameof(FileDialog));
            }
        }

        public ReportLastFiltersDialogViewModel LastFiltersDialog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => lastFiltersDialog;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lastFiltersDialog = value;
                RaisePropertyChanged(nameof(LastFiltersDialog));
            }
        }

        public bool IsPopupOpened
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isPopupOpened;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // PropertyChanged is raised on every set, but the close logic runs only on a real
                // change, so setting false twice commits at most once.
                var somethingChanged = isPopupOpened != value;

                isPopupOpened = value;
                RaisePropertyChanged(nameof(IsPopupOpened));

                if (somethingChanged)
                    HandleIsOpenedChanged(!value, value);
            }
        }
        
        /// <summary>
        /// Each get builds a new RelayCommand around the same method.
        /// </summary>
        public ICommand ApplyFilterCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => new RelayCommand(ApplyFilterCall);
        }

        public ICommand ResetFilterCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => new RelayCommand(ResetFilterCall);
        }

        public RelayCommand<ReportFilterCellViewModel> RemoveFilterCellCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetFilterCall()
        {
            // The flag must be set before the popup closes; otherwise HandleIsOpenedChanged would
            // run ApplyFilterCall and commit the edits just before they are discarded.
            isResettingFilter = true;
            IsPopupOpened = false;

            HandleResetFilterCall();
            isResettingFilter = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyFilterCall()
        {
            // Set before closing the popup for the same reason as in ResetFilterCall, and kept set
            // through SetFilter so the view model is not refilled.
            isApplyingFilter = true;
            IsPopupOpened = false;

            // With no view model the filter is null. That is dirty only when the last applied
            // filter restricts hands, in which case applying null clears it.
            var filter = ReportFilter?.GetModel();
            
            // An unchanged filter leaves ActiveFileFilter alone, so opening and closing the popup
            // without edits keeps the file selection.
            if (IsFilterDirty(filter))
                HandleAppliedCustomFilter(filter);
            
            isApplyingFilter = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveFilterCell(ReportFilterCellViewModel filterCell)
        {
            // The cell leaves the list first and the flag keeps SetFilter from rebuilding the
            // list, so the other cell instances stay bound.
            isRemovingFilterCell = true;
            FilterCells.Remove(filterCell);

            var filter = ReportFilter.GetModel();
            // The cell's action writes the default value of its one setting into the model taken
            // from the view model, and that model is then applied as a custom filter.
            filterCell.ClearValueAction(filter);
            // Any edit through a cell turns a file filter into a custom one, and the dialog is
            // told that no file is active.
            ActiveFileFilter = null;
            LastFiltersDialog.HandleActiveFilterSwitched(null);
            HandleAppliedCustomFilter(filter);
            isRemovingFilterCell = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleIsOpenedChanged(bool oldValue, bool newValue)
        {
            // Opening the popup needs no work; only a close matters.
            if (newValue)
                return;

            // Apply and reset close the popup themselves, so a close during them is ignored. Any
            // other close, such as clicking outside, commits the edits through ApplyFilterCall.
            if (isApplyingFilter || isResettingFilter)
                return;

            //close click
            ApplyFilterCall();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleActiveFilterFileChanged(ReportFilterFileInfo filter)
        {
            // Passes ActiveFileFilter, which the setter has already set to the same value as the
            // parameter.
            LastFiltersDialog.HandleActiveFilterSwitched(ActiveFileFilter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleFiltersLoaded(List<ReportFilterFileInfo> filters)
        {
            // A null or empty list changes nothing; otherwise the dialog gets the whole list and
            // the first entry becomes the active filter.
            if (filters == null || filters.Count == 0)
                return;

            LastFiltersDialog.HandleFiltersLoaded(filters);
            SetActiveFileFilter(filters[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleFilterSavedAs(ReportFilterSavedAsEventArgs eventArgs)
        {
            // Only a save to a different path that also had an earlier path is reported as a
            // rename; a first save has PreviousPath null and is skipped.
            if (eventArgs.NewPath != eventArgs.PreviousPath)
            {
                if (eventArgs.PreviousPath != null)
                    LastFiltersDialog.HandleFilterFileNameChanged(eventArgs.ReportFilterFileInfo, eventArgs.PreviousPath);
            }

            // Switching from a custom filter to the newly saved file updates the dialog here; when
            // a file was already active, the dialog is told only through the ActiveFileFilter
            // setter, and only if the saved file info is a different object.
            if (ActiveFileFilter == null)
                LastFiltersDialog.HandleActiveFilterSwitched(eventArgs.ReportFilterFileInfo);

            // Only the active file changes; the applied filter is not re-sent, since the saved
            // file holds the filter already applied.
            ActiveFileFilter = eventArgs.ReportFilterFileInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleFilterFileChanged(ReportFilterFileInfo fileInfo)
        {
            // Applies the file's filter even when that file is already active, because
            // SetActiveFileFilter always calls SetFilter.
            SetActiveFileFilter(fileInfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReapplyActiveFileFilter()
        {
            // ActiveFileFilter must be non-null, which the only caller shown checks first. The
            // file's filter is re-applied only when it differs from the one last applied.
            if (IsFilterDirty(ActiveFileFilter.Filter))
            {
                SetActiveFileFilter(ActiveFileFilter);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleResetFilterCall()
        {
            // The file selection is cleared before SetFilter(null), so the observer's snapshot
            // reports neither a file nor a custom filter.
            ActiveFileFilter = null;
            SetFilter(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleAppliedCustomFilter(ReportFilter filter)
        {
            // A filter built in the popup or by removing a cell is never tied to a file, so the
            // file selection is cleared before it is applied.
            ActiveFileFilter = null;
            SetFilter(filter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetActiveFileFilter(ReportFilterFileInfo fileInfo, bool reFillDetails = true)
        {
            // The setter informs the dialog first; SetFilter then receives the result of
            // CloneByProto rather than the file's own Filter object.
            ActiveFileFilter = fileInfo;

            SetFilter(fileInfo != null ? fileInfo.Filter.CloneByProto() : null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetFilter(ReportFilter filter)
        {
            // Nothing was applied and nothing is being applied, so there is nothing to do.
            if (filter == null && lastAppliedFilter == null)
                return;

            // Example: with nothing applied, a filter for which HitsAllHands is true counts as
            // clean and returns here, so a filter that keeps every hand is treated like no filter.
            if (!IsFilterDirty(filter))
                return;

            // Builds the cells from the incoming filter itself; the GetCells iterator runs inside
            // AddRange.
            if (!isRemovingFilterCell)
                UpdateFilterCells(filter);

            // The baseline is stored from CloneByProto, not from the filter object that
            // ActiveFilter receives.
            lastAppliedFilter = filter != null ? filter.CloneByProto() : null;
            ActiveFilter = filter;
            // During an apply the view model already shows these values, so it is not reloaded.
            if (!isApplyingFilter)
                UpdateReportFilterViewModel(filter);
            
            reportFiltersStateChangedObserver.OnReportFiltersStateChanged(GetReportFiltersStateInfo(), true);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsFilterDirty(ReportFilter filter)
        {
            // With nothing applied, only a filter that restricts hands counts as a change.
            if (lastAppliedFilter == null)
                return filter != null && !filter.HitsAllHands();

            // Going back to no filter is a change only if the applied filter restricted hands.
            if (filter == null)
                return !lastAppliedFilter.HitsAllHands();
            
            // With both present, the result rests on ReportFilter.Equals.
            return !filter.Equals(lastAppliedFilter);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateReportFilterViewModel(ReportFilter filter)
        {
            // A null filter is shown as a default ReportFilter, so the view model always has a
            // model.
            if (filter == null)
                filter = new ReportFilter();

            // The view model is created on the first call and reused after that, with both Model
            // and SetModel given the new filter.
            if (ReportFilter == null)
            {
                ReportFilter = new ReportFilterViewModel(filter, true);
            }
            else
            {
                ReportFilter.Model = filter;
                ReportFilter.SetModel(filter);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateFilterCells(ReportFilter filter)
        {
            // FilterCells must already be set; null clears the list and adds nothing.
            FilterCells.Clear();

            if (filter != null)
                FilterCells.AddRange(GetCells(filter));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ReportFiltersStateInfo GetReportFiltersStateInfo()
        {
            if (reportFiltersStateInfo == null)
                reportFiltersStateInfo = new ReportFiltersStateInfo();

            // The dialog's LastFilters entries, in order, turned into their file names.
            reportFiltersStateInfo.LastFiltersFiles = LastFiltersDialog.LastFilters.Select(x => x.Model.FileName).ToList();
            // A custom filter is reported only when no file is active and the active filter
            // restricts hands; otherwise it is null and the file path carries the state.
            reportFiltersStateInfo.CustomFilter = ActiveFileFilter == null && ActiveFilter != null && !ActiveFilter.HitsAllHands() ? ActiveFilter : null;
            reportFiltersStateInfo.ActiveFilterFile = ActiveFilterFilePath;

            return reportFiltersStateInfo;
        }

        public ReportFilter ActiveFilter { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public string ActiveFilterFilePath { [MethodImpl(MethodImplOptions.NoInlining)] get => ActiveFileFilter?.FileName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<ReportFilterCellViewModel> GetCells(ReportFilter filter)
        {
            // Each setting is compared with a new default ReportFilter. Each cell gets a label and
            // an action that writes that default back into a given filter. The method yields
            // lazily and runs once, when the result is enumerated.
            var reportHandDataFilter = filter.ReportHandDataFilter;
            var def = new ReportFilter();
            var defHandFilter = def.ReportHandDataFilter;
            var defTrnyFilter = def.TournamentInfoFilter;

            //general filters
            if (!reportHandDataFilter.Room.Equals(defHandFilter.Room))
                yield return new ReportFilterCellViewModel($"{Poker.Room}: {reportHandDataFilter.Room.Value.FullName()}", f => f.ReportHandDataFilter.Room = defHandFilter.Room);

            // Range settings produce a cell when Overlaps against the default range returns false,
            // and the label is the range from ToStringRounded.
            if (!reportHandDataFilter.FishCount.Overlaps(defHandFilter.FishCount))
                yield return new ReportFilterCellViewModel($"{Poker.FishCount}: {reportHandDataFilter.FishCount.ToStringRounded()}", f => f.ReportHandDataFilter.FishCount = defHandFilter.FishCount);

            if (!reportHandDataFilter.BbAmount.Overlaps(defHandFilter.BbAmount))
                yield return new ReportFilterCellViewModel($"{Poker.BigBlindSize}: {reportHandDataFilter.BbAmount.ToStringRounded()}", f => f.ReportHandDataFilter.BbAmount = defHandFilter.BbAmount);

            if (!reportHandDataFilter.PlayersInHand.Overlaps(defHandFilter.PlayersInHand))
                yield return new ReportFilterCellViewModel($"{Poker.PlayersInHand}: {reportHandDataFilter.PlayersInHand.ToStringRounded()}", f => f.ReportHandDataFilter.PlayersInHand = defHandFilter.PlayersInHand);

            if (!reportHandDataFilter.TableSize.Overlaps(defHandFilter.TableSize))
                yield return new ReportFilterCellViewModel($"{Poker.TableSize}: {reportHandDataFilter.TableSize.ToStringRounded()}", f => f.ReportHandDataFilter.TableSize = defHandFilter.TableSize);

            if (!reportHandDataFilter.InitialStacksize.Overlaps(defHandFilter.InitialStacksize))
                yield return new ReportFilterCellViewModel($"{Properties.PopupHudEditor.InitialStacksize}: {reportHandDataFilter.InitialStacksize.ToStringRounded()}", f => f.ReportHandDataFilter.InitialStacksize = defHandFilter.InitialStacksize);

            // Nullable settings have no default to compare with: any value yields a cell, and
            // clearing sets null.
            if (reportHandDataFilter.DistanceToFish.HasValue)
                yield return new ReportFilterCellViewModel($"{Poker.DistanceToFish}: {reportHandDataFilter.DistanceToFish}", f => f.ReportHandDataFilter.DistanceToFish = null);

            if (!reportHandDataFilter.MaxFishVpip.Overlaps(defHandFilter.MaxFishVpip))
                yield return new ReportFilterCellViewModel($"{Poker.FishVpip}: {reportHandDataFilter.MaxFishVpip.ToStringRounded()}", f => f.ReportHandDataFilter.MaxFishVpip = defHandFilter.MaxFishVpip);

            if (!reportHandDataFilter.CurrentSessionLengthMinutes.Overlaps(defHandFilter.CurrentSessionLengthMinutes))
                yield return new ReportFilterCellViewModel($"{Poker.CurrentSessionLengthMinutes}: {reportHandDataFilter.CurrentSessionLengthMinutes.ToStringRounded()}", f => f.ReportHandDataFilter.CurrentSessionLengthMinutes = defHandFilter.CurrentSessionLengthMinutes);

            // Flag settings yield a cell only when true, and clearing sets false.
            if (reportHandDataFilter.IsZoom)
                yield return new ReportFilterCellViewModel(Poker.IsZoom, f => f.ReportHandDataFilter.IsZoom = false);

            if (reportHandDataFilter.IsCap)
                yield return new ReportFilterCellViewModel(Poker.IsCap, f => f.ReportHandDataFilter.IsCap = false);

            if (reportHandDataFilter.IsRegularTable)
                yield return new ReportFilterCellViewModel(Poker.RegularTable, f => f.ReportHandDataFilter.IsRegularTable = false);

            if (reportHandDataFilter.IsLimit)
                yield return new ReportFilterCellViewModel(Poker.IsLimit, f => f.ReportHandDataFilter.IsLimit = false);

            if (reportHandDataFilter.IsPotLimit)
                yield return new ReportFilterCellViewModel(Poker.IsPotLimit, f => f.ReportHandDataFilter.IsPotLimit = false);

            if (reportHandDataFilter.IsNoLimit)
                yield return new ReportFilterCellViewModel(Poker.IsNoLimit, f => f.ReportHandDataFilter.IsNoLimit = false);

            if (reportHandDataFilter.IsHoldem)
                yield return new ReportFilterCellViewModel(Poker.IsHoldem, f => f.ReportHandDataFilter.IsHoldem = false);

            if (reportHandDataFilter.IsOmaha)
                yield return new ReportFilterCellViewModel(Poker.IsOmaha, f => f.ReportHandDataFilter.IsOmaha = false);

            // Rebuys is tested through IsRebuysRangeDefault on the whole filter and reset to the
            // default filter's RebuysRange.
            if (!filter.IsRebuysRangeDefault)
                yield return new ReportFilterCellViewModel($"{Poker.Rebuys}: {filter.RebuysRange.ToStringRounded()}", f => f.RebuysRange = def.RebuysRange);

            if (reportHandDataFilter.WentToShowdown.HasValue)
                yield return new ReportFilterCellViewModel($"{Poker.WentToShowdown}: {reportHandDataFilter.WentToShowdown.Value}", f => f.ReportHandDataFilter.WentToShowdown = default(bool?));

            if (reportHandDataFilter.SomeonePostedBlindsOutOfQueue)
                yield return new ReportFilterCellViewModel(Poker.BlindPostersOutOfQueue, f => f.ReportHandDataFilter.SomeonePostedBlindsOutOfQueue = false);

            if (reportHandDataFilter.WonHand)
                yield return new ReportFilterCellViewModel(Poker.WonHand, f => f.ReportHandDataFilter.WonHand = false);

            if (reportHandDataFilter.IsInPositionFlop)
                yield return new ReportFilterCellViewModel(Poker.IsInPositionFlop, f => f.ReportHandDataFilter.IsInPositionFlop = false);

            if (reportHandDataFilter.IsOutOfPositionFlop)
                yield return new ReportFilterCellViewModel(Poker.IsOutOfPositionOnFlop, f => f.ReportHandDataFilter.IsOutOfPositionFlop = false);

            // Position sets are compared with != against the default and described through
            // PositionExtensions.GetDescription.
            if(reportHandDataFilter.PlayerPositions != defHandFilter.PlayerPositions)
                yield return new ReportFilterCellViewModel($"{Poker.Positions}: {PositionExtensions.GetDescription(reportHandDataFilter.PlayerPositions)}", f => f.ReportHandDataFilter.PlayerPositions = defHandFilter.PlayerPositions);

            if (reportHandDataFilter.PositionsOfFirstRaiser != defHandFilter.PositionsOfFirstRaiser)
                yield return new ReportFilterCellViewModel($"{Poker.FirstRaiserPositionLower}: {PositionExtensions.GetDescription(reportHandDataFilter.PositionsOfFirstRaiser)}",
                    f => f.ReportHandDataFilter.PositionsOfFirstRaiser = defHandFilter.PositionsOfFirstRaiser);

            // A null or empty range gives no cell; otherwise the label is the range string passed
            // through CutOverflow(50), and clearing sets the range to null.
            if (reportHandDataFilter.PreflopRange != null && !reportHandDataFilter.PreflopRange.IsEmpty)
                yield return new ReportFilterCellViewModel(reportHandDataFilter.PreflopRange.ToRangeString().CutOverflow(50), f => f.ReportHandDataFilter.PreflopRange = null);

            //action filter
            var trnyFilter = filter.TournamentInfoFilter;
            // The cells come from the view model's ActionFilter applied to the model's action
            // filter, so the ReportFilter view model must be non-null whenever this sequence is
            // enumerated.
            foreach (var cell in ReportFilter.ReportHandDataFilter.ActionFilter.ToFilterCells(reportHandDataFilter.ActionFilter))
                yield return cell;

            //trny filters
            if(!trnyFilter.BuyIn.Overlaps(defTrnyFilter.BuyIn))
                yield return new ReportFilterCellViewModel($"{Poker.BuyIn}: {trnyFilter.BuyIn.ToStringRounded()}", f => f.TournamentInfoFilter.BuyIn = defTrnyFilter.BuyIn);

            // Room is compared with !=, so any value other than the default yields a cell whose
            // label reads Room.Value.
            if (trnyFilter.Room != defTrnyFilter.Room)
                yield return new ReportFilterCellViewModel($"{Poker.Room}: {trnyFilter.Room.Value.FullName()}", f => f.TournamentInfoFilter.Room = defTrnyFilter.Room);

            if (!trnyFilter.InitialStacksizeInBb.Overlaps(defTrnyFilter.InitialStacksizeInBb))
                yield return new ReportFilterCellViewModel($"{Poker.InitialTrnyStacksizeInBb}: {trnyFilter.InitialStacksizeInBb.ToStringRounded()}", f => f.TournamentInfoFilter.InitialStacksizeInBb = defTrnyFilter.InitialStacksizeInBb);

            if (!trnyFilter.TotalPlayers.Overlaps(defTrnyFilter.TotalPlayers))
                yield return new ReportFilterCellViewModel($"{Poker.TotalPlayerInTrny}: {trnyFilter.TotalPlayers.ToStringRounded()}", f => f.TournamentInfoFilter.TotalPlayers = defTrnyFilter.TotalPlayers);

            if (!trnyFilter.TableSize.Overlaps(defTrnyFilter.TableSize))
                yield return new ReportFilterCellViewModel($"{Poker.TableSize}: {trnyFilter.TableSize.ToStringRounded()}", f => f.TournamentInfoFilter.TableSize = defTrnyFilter.TableSize);

            if (trnyFilter.HasBounty)
                yield return new ReportFilterCellViewModel(Poker.HasBounty, f => f.TournamentInfoFilter.HasBounty = false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleFilterFileContentsChanged(ReportFilterFileInfo fileInfo)
        {
            // Changes to files other than the active one are ignored; the active file's new
            // contents are applied only if they differ from the filter last applied.
            if (fileInfo != null && fileInfo == ActiveFileFilter)
            {
                ReapplyActiveFileFilter();
            }
        }
    }
}
