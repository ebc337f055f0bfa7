using Common;

namespace ZenreVex.DataView.Reports
{
    public partial class ReportFilterFileDialogViewModel
    {
        /// <summary>
        /// Saves the filter the provider holds active (to its file, or to one chosen) and loads filter files.
        /// </summary>
        public ReportFilterFileDialogViewModel(IActiveReportFilterProvider activeReportFilterProvider)
        {
            this._activeReportFilterProvider = activeReportFilterProvider;
            SaveFilterCommand = new RelayCommand(OnSaveFilter, CanSaveFilter);
            SaveFilterAsCommand = new RelayCommand(OnSaveFilterAs, CanSaveFilterAs);
            LoadFiltersCommand = new RelayCommand(OnLoadFilters);
        }
    }
}
