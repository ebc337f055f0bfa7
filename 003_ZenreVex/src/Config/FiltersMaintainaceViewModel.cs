/*
 * Shows how many filters exist and where they are used, and deletes the filters that nothing uses.
 * UpdateCounts fills the bound count properties. It runs each count except the total on a
 * background task and assigns the result after the await. OnLoaded starts that count when the view
 * loads, and DeleteUnusedFiltersExecute runs it again after removing filters. IsBusy is set around
 * both paths, and CanExecuteDeleteUnusedFilters allows deletion only when the last count found
 * unused filters.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using ZenreVex.Properties;
using ZenreVex.PopupHudEditor;

namespace ZenreVex.Config
{
    public partial class FiltersMaintainaceViewModel : ObservableObject, ILoadedObserver
    {
        /// <summary>
        /// These counts are written only by UpdateCounts; every setter raises change notification,
        /// even when the value is unchanged.
        /// </summary>
        private int totalFilters;
        private int filtersInPopups;
        private int filtersInHuds;
        private int filtersInGroups;
        private int unusedFilters;
        private bool isBusy;
        private ICommand deleteUnusedFilters;

        public int TotalFilters
        {
            get { return totalFilters; }
            set
            {
                totalFilters = value;
                RaisePropertyChanged("TotalFilters");
            }
        }

        public int FiltersInPopups
        {
            get { return filtersInPopups; }
            set
            {
                filtersInPopups = value;
                RaisePropertyChanged("FiltersInPopups");
            }
        }

        public int FiltersInHuds
        {
            get { return filtersInHuds; }
            set
            {
                filtersInHuds = value;
                RaisePropertyChanged("FiltersInHuds");
            }
        }

        public int FiltersInGroups
        {
            get { return filtersInGroups; }
            set
            {
                filtersInGroups = value;
                RaisePropertyChanged("FiltersInGroups");
            }
        }

        public int UnusedFilters
        {
            get { return unusedFilters; }
            set
            {
                unusedFilters = value;
                RaisePropertyChanged("UnusedFilters");
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        public ICommand DeleteUnusedFilters
        {
            get { return deleteUnusedFilters; }
            set { deleteUnusedFilters = value; }
        }

        public async void DeleteUnusedFiltersExecute()
        {
            // Deletion stops with a message while any popup/HUD editor window or filter editor
            // window is open.
            if (
                AppWindowsHelper.FindWindows((x) => x is PopupHudEditor.EditorWindow || x is FilterEditor.FilterEditorWindow)
                    .Any())
            {
                Workflow.Get<IMessageDialogService>().ShowOkDialog(Properties.Config.CloseEditorWindows);
                return;
            }

            // Any answer other than Yes, including No and Cancel, returns without changing
            // anything.
            if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(Properties.Common.AreYouSure, false) !=
                MessageBoxResult.Yes)
                return;

            IsBusy = true;
            // Filters are removed before the directory sweep so that folders emptied by the
            // removal are deleted too. The recount that follows then reports the new totals.
            await System.Threading.Tasks.Task.Factory.StartNew(() => UnusedEntitiesHelper.RemoveUnusedFilters());
            await System.Threading.Tasks.Task.Factory.StartNew(() => DirectoryHelper.RemoveEmptyDirectories(PathsProvider.GetAbsoluteDir<Filter>()));
            await UpdateCounts();
            IsBusy = false;
        }

        public void OnLoaded()
        {
            IsBusy = true;
            UpdateCounts();
            IsBusy = false;
        }

        public async System.Threading.Tasks.Task UpdateCounts()
        {
            TotalFilters = Workflow.Get<Repository<Filter>>().ListObjects.Count;
            // Distinct makes a filter that several profiles use, or that comes in as a dependency,
            // count once: three profiles that all use filter A give 1. The category counts can
            // overlap, so they need not add up to TotalFilters.
            FiltersInPopups = await System.Threading.Tasks.Task<int>.Factory.StartNew(() =>
                Workflow.Get<Repository<PopupProfile>>().ListObjectsThreadSafe
                    .SelectMany(x => x.Popup.GetFiltersToImportWithDependancies())
                    .Distinct()
                    .Count());

            FiltersInHuds = await System.Threading.Tasks.Task<int>.Factory.StartNew(() =>
                Workflow.Get<Repository<HudProfile>>().ListObjectsThreadSafe
                    .SelectMany(x => x.Popup.GetFiltersToImportWithDependancies())
                    .Distinct()
                    .Count());

            // A filter referenced by several groups counts once, because only distinct FilterId
            // values are counted.
            FiltersInGroups = await System.Threading.Tasks.Task<int>.Factory.StartNew(() =>
                Workflow.Get<Repository<FilterGroup>>().ListObjectsThreadSafe
                    .Select(x => x.FilterId)
                    .Distinct()
                    .Count());

            UnusedFilters = await System.Threading.Tasks.Task<int>.Factory.StartNew(() =>
                UnusedEntitiesHelper.GetUnsedFilters()
                    .Count());

            // Makes WPF re-query every command's CanExecute, so the delete button reflects the new
            // UnusedFilters value.
            CommandManager.InvalidateRequerySuggested();
        }

        private bool CanExecuteDeleteUnusedFilters()
        {
            // For example, after a count that finds 0 unused filters this returns false, and
            // deletion is not allowed.
            return UnusedFilters > 0;
        }
    }
}
