using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;

namespace ZenreVex.DataView.Reports
{
    public partial class ReportLastFiltersDialogViewModel
    {
        /// <summary>
        /// The filter files used last (the latest first), to step through or pick.
        /// </summary>
        public ReportLastFiltersDialogViewModel(List<ReportFilterFileInfo> lastFilters)
        {
            LastFilters = new ObservableCollection<ReportFilterFileInfoViewModel>((lastFilters ?? new List<ReportFilterFileInfo>()).Select(x => new ReportFilterFileInfoViewModel(x)));
            LastFilters.CollectionChanged += OnLastFiltersChanged;
            ContainsMultipleFilters = LastFilters.Count > 1;

            NextFilterCommand = new RelayCommand(ActivateNextFilter, CanSelectNextFilter);
            PreviousFilterCommand = new RelayCommand(ActivatePreviousFilter, CanSelectPreviousFilter);
            ActivateFilterCommand = new RelayCommand<ReportFilterFileInfoViewModel>(ActivateFilter);
        }
    }
}
