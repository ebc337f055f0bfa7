using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.DataView.Reports;

namespace ZenreVex.DataView
{
    public partial class ReportFilterStateViewModel
    {
        /// <summary>
        /// The filters of a report as they were left (custom filter or filter file, last filter files): shown without
        /// telling the observer, which hears of every filter applied, reset, removed, saved, loaded or switched after.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportFilterStateViewModel(IReportFiltersStateChangedObserver reportFiltersStateChangedObserver, ReportFiltersState state)
        {
            this.reportFiltersStateChangedObserver = reportFiltersStateChangedObserver;
            FilterCells = new ObservableCollection<ReportFilterCellViewModel>();
            RemoveFilterCellCommand = new RelayCommand<ReportFilterCellViewModel>(RemoveFilterCell);

            FileDialog = new ReportFilterFileDialogViewModel(this);
            FileDialog.FilterSaved += HandleFilterFileChanged;
            FileDialog.FilterSavedAs += HandleFilterSavedAs;
            FileDialog.FiltersLoaded += HandleFiltersLoaded;

            LastFiltersDialog = new ReportLastFiltersDialogViewModel(state.LastFilters);
            LastFiltersDialog.UserChangedSelectedFilter += HandleFilterFileChanged;
            Workflow.EventAggregator.GetEvent<ReportFilterFileInfoChanged>().Subscribe(HandleFilterFileContentsChanged);

            activeFileFilter = state.ActiveFileFilter;
            if (activeFileFilter != null)
                LastFiltersDialog.HandleActiveFilterSwitched(activeFileFilter);

            ReportFilter filter = state.ActiveFilter?.CloneByProto();
            lastAppliedFilter = filter?.CloneByProto();
            ActiveFilter = filter;
            UpdateReportFilterViewModel(filter);
            UpdateFilterCells(filter);
        }
    }
}
