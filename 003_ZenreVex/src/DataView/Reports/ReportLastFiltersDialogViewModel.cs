/*
 * Keeps a most-recently-used list of report filters, newest first, capped by a limit stored in
 * ConfigReports. Outside code reports filter switches through HandleActiveFilterSwitched, which
 * moves that filter to the front and trims the tail. The user's previous, next and activate
 * actions set ActiveFilter and raise UserChangedSelectedFilter. While they run, a guard flag makes
 * HandleActiveFilterSwitched ignore any echo, so browsing does not reorder the list. Setting
 * ActiveFilter keeps the IsSelected flags and the cached index in step.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common;
using ZenreVex.Config;

namespace ZenreVex.DataView.Reports
{
    public partial class ReportLastFiltersDialogViewModel : ObservableObject
    {
        public int MaxLastFiltersCount
        {
            get { return ConfigReports.I.MaxLastFiltersCount; }
            // Every assignment writes the limit to the config and saves it at once.
            set
            {
                ConfigReports.I.MaxLastFiltersCount = value;
                ConfigReports.I.Save();
            }
        }

        /// <summary>
        /// Raised only from the user navigation methods, carrying the model of the newly active
        /// filter.
        /// </summary>
        public event Action<ReportFilterFileInfo> UserChangedSelectedFilter;

        /// <summary>
        /// Position of ActiveFilter in LastFilters, or null when there is none. It is recomputed
        /// only when ActiveFilter changes.
        /// </summary>
        private int? _selectedFilterIndex;
        private bool _isUserChangedSelectedFilterDisabled;
        private ObservableCollection<ReportFilterFileInfoViewModel> _lastFilters;

        public ObservableCollection<ReportFilterFileInfoViewModel> LastFilters
        {
            get { return _lastFilters; }
            set
            {
                _lastFilters = value;
                RaisePropertyChanged("LastFilters");
            }
        }

        private ReportFilterFileInfoViewModel _selectedFilter;
        private bool _containsMultipleFilters;

        public ReportFilterFileInfoViewModel ActiveFilter
        {
            get { return _selectedFilter; }
            set
            {
                // Compares view model references, so assigning the current instance again changes
                // no flags and no index.
                if (_selectedFilter != value)
                {
                    ReportFilterFileInfoViewModel prevSelectedFilter = _selectedFilter;
                    _selectedFilter = value;

                    UpdateSelectedFilterIndex(prevSelectedFilter, value);
                }
            }
        }

        public bool ContainsMultipleFilters
        {
            get { return _containsMultipleFilters; }
            set
            {
                _containsMultipleFilters = value;
                RaisePropertyChanged("ContainsMultipleFilters");
            }
        }

        public ICommand NextFilterCommand { get; set; }
        public ICommand PreviousFilterCommand { get; set; }
        public RelayCommand<ReportFilterFileInfoViewModel> ActivateFilterCommand { get; set; }

        private void ActivatePreviousFilter()
        {
            _isUserChangedSelectedFilterDisabled = true;

            // Index 0 has no predecessor, so nothing happens. From index 2 the filter at index 1
            // becomes active.
            if (LastFilters.Count > 0 && _selectedFilterIndex.HasValue && _selectedFilterIndex.Value >= 1)
            {
                ActiveFilter = LastFilters[_selectedFilterIndex.Value - 1];
                UserChangedSelectedFilter?.Invoke(ActiveFilter.Model);
            }

            _isUserChangedSelectedFilterDisabled = false;
        }

        private void ActivateNextFilter()
        {
            _isUserChangedSelectedFilterDisabled = true;

            if (LastFilters.Count > 0)
            {
                // With no selection, (null + 1) stays null and ?? 0 picks the first entry. With a
                // count of 3, index 1 moves to 2, while index 2 fails the check and stays put.
                if (!_selectedFilterIndex.HasValue || LastFilters.Count > _selectedFilterIndex.Value + 1)
                {
                    ActiveFilter = LastFilters[(_selectedFilterIndex + 1) ?? 0];
                    UserChangedSelectedFilter?.Invoke(ActiveFilter.Model);
                }
            }

            _isUserChangedSelectedFilterDisabled = false;
        }

        private void ActivateFilter(ReportFilterFileInfoViewModel filterViewModel)
        {
            // The flag is set before the assignment and the event, so a handler that reports the
            // switch back through HandleActiveFilterSwitched returns early.
            _isUserChangedSelectedFilterDisabled = true;
            ActiveFilter = filterViewModel;
            UserChangedSelectedFilter?.Invoke(ActiveFilter.Model);
            _isUserChangedSelectedFilterDisabled = false;
        }

        public void HandleActiveFilterSwitched(ReportFilterFileInfo filter)
        {
            if (_isUserChangedSelectedFilterDisabled)
                return;

            if (filter == null)
            {
                ActiveFilter = null;
                return;
            }

            // Move-to-front: with a limit of 3 and [A,B,C], switching to B gives [B,A,C].
            // Switching to D gives [D,B,A,C], which is trimmed to [D,B,A]. A fresh view model is
            // inserted even when the filter was already listed.
            RemoveIfExistsInLastFilters(filter);
            ActiveFilter = AddToLastFiltersVm(filter, 0);

            RemoveExcessFilters();
        }

        public void HandleFilterFileNameChanged(ReportFilterFileInfo filter, string previousPath)
        {
            // The entry is matched by its old file name. If none matches, nothing happens.
            var viewModel = FindViewModel(previousPath);
            viewModel?.OnModelChanged(filter);
        }

        public void HandleFiltersLoaded(System.Collections.Generic.List<ReportFilterFileInfo> filters)
        {
            // Raises and saves the limit so it is never below the number of loaded filters.
            if (filters.Count > MaxLastFiltersCount)
                MaxLastFiltersCount = filters.Count;

            // Inserting the reversed copy at index 0 one by one leaves the loaded filters at the
            // front in their given order: [A,B,C] ends as [A,B,C, …older entries]. Any earlier
            // entry for the same filter is removed first.
            var reversedFilters = filters.ToList();
            reversedFilters.Reverse();

            reversedFilters.ForEach(x =>
            {
                RemoveIfExistsInLastFilters(x);
                AddToLastFiltersVm(x, 0);
            });
        }

        private void UpdateSelectedFilterIndex(
            ReportFilterFileInfoViewModel prevSelectedFilter,
            ReportFilterFileInfoViewModel selectedFilter)
        {
            // All flags are cleared before one is set, so at most one entry shows as selected. A
            // view model not in the list gets an index of -1.
            LastFilters.ForEach(x => x.IsSelected = false);

            if (selectedFilter != null)
                selectedFilter.IsSelected = true;

            _selectedFilterIndex = selectedFilter == null
                ? (int?) null
                : LastFilters.IndexOf(selectedFilter);
        }

        private ReportFilterFileInfoViewModel FindViewModel(ReportFilterFileInfo filter)
        {
            return LastFilters.FirstOrDefault(x => Equals(x.Model, filter));
        }

        private ReportFilterFileInfoViewModel FindViewModel(string filterFilePath)
        {
            return LastFilters.FirstOrDefault(x => x.FileName == filterFilePath);
        }

        private ReportFilterFileInfoViewModel AddToLastFiltersVm(ReportFilterFileInfo filter)
        {
            return AddToLastFiltersVm(filter, LastFilters.Count);
        }

        private ReportFilterFileInfoViewModel AddToLastFiltersVm(ReportFilterFileInfo filter, int insertIndex = 0)
        {
            var filterViewModel = new ReportFilterFileInfoViewModel(filter);
            LastFilters.Insert(insertIndex, filterViewModel);
            return filterViewModel;
        }

        private void RemoveExcessFilters()
        {
            if (LastFilters.Count > MaxLastFiltersCount)
            {
                // Passes the surplus count, so entries are removed from the tail where the oldest
                // filters sit.
                LastFilters.RemoveLast(LastFilters.Count - MaxLastFiltersCount);
            }
        }

        /// <returns>True if any item was removed</returns>
        private bool RemoveIfExistsInLastFilters(ReportFilterFileInfo filter)
        {
            var viewModel = FindViewModel(filter);

            if (viewModel != null)
            {
                LastFilters.Remove(viewModel);
                return true;
            }

            return false;
        }

        private bool CanSelectPreviousFilter()
        {
            // Needs at least two entries and a selection past the first. A null index fails the
            // comparison.
            if (LastFilters.Count > 1 && _selectedFilterIndex > 0)
                return _selectedFilterIndex != null;

            return false;
        }

        private bool CanSelectNextFilter()
        {
            // With no selection, moving next is allowed and lands on the first entry.
            if (LastFilters.Count > 1)
                return _selectedFilterIndex == null || _selectedFilterIndex < LastFilters.Count - 1;

            return false;
        }

        private void OnLastFiltersChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Recomputed on each collection change, so it follows adds, removals and trimming.
            ContainsMultipleFilters = LastFilters.Count > 1;
        }
    }
}
