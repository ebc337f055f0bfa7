/*
 * A view model for a navigation menu. It exposes an open flag that notifies bindings, a title, and
 * settable command properties. Private handlers each build a window with a fresh view model, place
 * it with SetToOpenNearMouseToFitMonitor and show it. Reports and sessions are blocked while a
 * manual import runs, range research depends on a subscription flag, and the configuration view
 * model is built off the UI thread before its window opens.
 */
namespace ZenreVex.Common
{
    using ZenreVex.Properties;
    using System.ComponentModel;
    using LicenseProvider = ZenreVex.LicenseProvider;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using global::Common;
    using ZenreVex.Config;
    using ZenreVex.DataView;
    using ZenreVex.Import;
    using ZenreVex.Model;
    using ZenreVex.PopupHudEditor;
    using ZenreVex.RangeResearch;

    public partial class NavigationMenuViewModel : ObservableObject
    {
        private readonly ImportStateProvider importStateProvider;
        private bool isOpened;
        private string title;

        /// <summary>
        /// Bindings to the open state rely on the notification raised in the setter.
        /// </summary>
        public bool IsOpened
        {
            get => this.isOpened;

            set
            {
                // The notification is raised on every assignment, even when the value is
                // unchanged.
                this.isOpened = value;
                this.RaisePropertyChanged("IsOpened");
            }
        }

        /// <summary>
        /// Unlike IsOpened, this setter raises no change notification, so bound views only see the
        /// value read at binding time.
        /// </summary>
        public string Title { get => this.title; set => this.title = value; }

        public ICommand OpenHudEditorCommand { get; set; }

        public ICommand OpenPopupEditorCommand { get; set; }

        public ICommand OpenMarkedHandsCommand { get; set; }

        public ICommand OpenConfigurationEditorCommand { get; set; }

        public ICommand OpenRangeResearchWindowCommand { get; set; }

        public ICommand OpenFiltersEditorCommand { get; set; }

        public ICommand OpenBadgesEditorCommand { get; set; }

        public ICommand OpenExpressionStatsEditorCommand { get; set; }

        public ICommand OpenReportsCommand { get; set; }

        public ICommand OpenSessionsCommand { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenRangeResearchWindowExecute()
        {
            // Any null along the chain (no license answer, no subscription info) falls through to
            // false, so the user gets the license message instead of the window.
            bool flag = LicenseProvider.LicenseInfoAnswer?.SubscriptionInfo(LicenseProvider.Decryptor)?.IsRangeResearchEnabled ?? false;
            if (!flag)
            {
                Workflow.Get<IMessageDialogService>().ShowOkDialog(MainWindow.RangeResearchLicenseMsg);
            }
            else
            {
                var window = new RangeResearchWindowDark
                {
                    DataContext = new RangeResearchWindowViewModel()
                };

                // The call returns the window, so Show can be chained directly after it.
                window.SetToOpenNearMouseToFitMonitor(0d, 0d).Show();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenReportsExecute()
        {
            var window = new ReportsWindow
            {
                DataContext = new ReportsWindowViewModel()
            };

            window.SetToOpenNearMouseToFitMonitor(0d, 0d).Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanOpenReports()
        {
            // Returns false while a manual import is running and true otherwise.
            return !this.importStateProvider.IsManualImportRunning;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenSessionsExecute()
        {
            var window = new SessionWindow
            {
                DataContext = new SessionsWindowViewModel()
            };

            window.SetToOpenNearMouseToFitMonitor(0d, 0d).Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanOpenSessions()
        {
            // Uses the same import check as CanOpenReports.
            return !this.importStateProvider.IsManualImportRunning;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async void OpenConfigurationEditorExecute()
        {
            // ConfigViewModel is constructed on a task so its construction does not block the UI
            // thread. The await resumes on the captured context, so ConfigWindow is created back
            // on the calling thread.
            var config = await Task.Factory.StartNew(() => new ConfigViewModel());
            var configWindow = new ConfigWindow(config);
            configWindow.Show();
        }
    }
}
