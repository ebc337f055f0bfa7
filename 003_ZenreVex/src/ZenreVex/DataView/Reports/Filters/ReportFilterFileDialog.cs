/*
 * Saves and loads report filter files. The active filter and its path come from the held provider,
 * and the file dialogs and repository are resolved through Workflow on each call. Results leave
 * only through events: FilterSaved, FilterSavedAs with the old and new paths, and FiltersLoaded.
 * Saving falls back to Save As when the active filter has no file path yet.
 */
using Common;
using System.Linq;

namespace ZenreVex.DataView.Reports
{
    /// <summary>
    /// View model for report filter save and load dialog
    /// </summary>
    public partial class ReportFilterFileDialogViewModel : ObservableObject
    {
        private readonly IActiveReportFilterProvider _activeReportFilterProvider;

        public event System.Action<ReportFilterFileInfo> FilterSaved;

        public event System.Action<ReportFilterSavedAsEventArgs> FilterSavedAs;

        public event System.Action<System.Collections.Generic.List<ReportFilterFileInfo>> FiltersLoaded;

        public System.Windows.Input.ICommand SaveFilterCommand { get; set; }
        public System.Windows.Input.ICommand SaveFilterAsCommand { get; set; }
        public System.Windows.Input.ICommand LoadFiltersCommand { get; set; }

        private void OnSaveFilter()
        {
            if (this._activeReportFilterProvider.ActiveFilter == null)
                return;

            // With no file path yet, saving goes through Save As so a file gets chosen, and the
            // return stops FilterSaved from also firing.
            if (this._activeReportFilterProvider.ActiveFilterFilePath == null)
            {
                OnSaveFilterAs();
                return;
            }
            
            this.FilterSaved?.Invoke(Workflow.GetOrThrow<ReportFilterFileInfoRepository>().Save(this._activeReportFilterProvider.ActiveFilterFilePath, this._activeReportFilterProvider.ActiveFilter));
        }

        private void OnSaveFilterAs()
        {
            if (this._activeReportFilterProvider.ActiveFilter == null)
                return;
            
            var filePath = Workflow.GetOrThrow<IFileDialogs>().ChooseFileToSave(_activeReportFilterProvider.ActiveFilterFilePath, ".repf");
            // A null path ends the call without saving or raising FilterSavedAs.
            if (filePath == null)
                return;

            var eventArgs = new ReportFilterSavedAsEventArgs()
            {
                NewPath = filePath,
                PreviousPath = this._activeReportFilterProvider.ActiveFilterFilePath,
                ReportFilterFileInfo = Workflow.GetOrThrow<ReportFilterFileInfoRepository>().Save(filePath, this._activeReportFilterProvider.ActiveFilter),
            };

            this.FilterSavedAs?.Invoke(eventArgs);
        }

        private void OnLoadFilters()
        {
            var filters = Workflow.GetOrThrow<IFileDialogs>().ChooseFiles(true,
                "Report Filters (*.repf)|*.repf|All files (*.*)|*.*");
            if (filters == null)
                return;
            // Each chosen path goes to the repository's Get, and the results are passed through
            // NotNull, so the list can hold fewer entries than the files chosen.
            var filterFileInfos = filters.Select(x => Workflow.GetOrThrow<ReportFilterFileInfoRepository>().Get(x)).NotNull().ToList();
            this.FiltersLoaded?.Invoke(filterFileInfos);
        }

        private bool CanSaveFilter()
        {
            // Saving is disabled when there is no active filter or HitsAllHands returns true;
            // CanSaveFilterAs applies the same test.
            return this._activeReportFilterProvider.ActiveFilter != null &&
                   !this._activeReportFilterProvider.ActiveFilter.HitsAllHands();
        }

        private bool CanSaveFilterAs()
        {
            return this._activeReportFilterProvider.ActiveFilter != null &&
                   !this._activeReportFilterProvider.ActiveFilter.HitsAllHands();
        }
    }
}
