/*
 * Runs manual import of hand histories from a chosen directory, chosen files or a side tracker
 * database, and then builds statistics for the imported hands. Each entry command shows the
 * profiles dialog and two consistency checks, stores a new CancellationTokenSource in the shared
 * static field, and starts a light import on a background task that reports through a
 * LightImportObserver. When the light import ends without cancellation,
 * ResetUiAfterLightImportAsync chains into BuildStatsAsync with the same token and date. If it was
 * cancelled, the UI flags are reset and ManualImportStopped is published instead. The flags set
 * along this path feed the CanExecute predicates of the commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenreVex.Common;
using ZenreVex.Common.Extensions;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Properties;
using ZenreVex.Telemetry;
using ObteTia;
using Microsoft.Practices.Prism.Events;
using Common;
using Gurock.SmartInspect;
using System.Windows;
using System.Windows.Input;

namespace ZenreVex.Import
{
    public partial class ImportViewModel : ObservableObject
    {
        /// <summary>
        /// Set only while ImportFromDirectoryExecute scans the chosen directory; every CanExecute
        /// predicate returns false while it is true, so no other command can start during the scan.
        /// </summary>
        private bool _preventProgressBarUpdates;
        private bool _isUpdatingLightImportStats;
        /// <summary>
        /// Raised by PrepareUiForLightImport when IsDatabaseEmpty is true;
        /// NotFirstLightImportStarted is raised otherwise.
        /// </summary>
        public event Action FirstLightImportStarted;
        public event Action NotFirstLightImportStarted;
        /// <summary>
        /// Raised by ResetUiAfterLightImportAsync just before it chains into BuildStatsAsync;
        /// BuildStatsWithoutLightImportStarted is raised by BuildStatsCommandExecute instead.
        /// </summary>
        public event Action BuildStatsAfterLightImportStarted;
        public event Action BuildStatsWithoutLightImportStarted;

        /// <summary>
        /// Static, so it is shared by all instances. Each command start replaces it with a new
        /// source, and StopCommand cancels whichever source is current at that moment.
        /// </summary>
        public static CancellationTokenSource _cancellationTokenSource;

        private ProgressViewModel buildStatsProgress;
        private ProgressViewModel lightImportProgress;

        private bool isStatsBuilt;
        private bool isDatabaseEmpty;
        private bool isImporting;
        private bool hasBuiltStatistics;
        private bool isImportCompleted;

        private string lightImportProgressResult;
        private string buildStatsProgressResult;
        private bool isStopped;
        private bool isLightImporting;
        private bool isBuildingStatistics;
        private bool allowStopCommand;
        private string importPeriod;
        private List<string> availableImportPeriods;

        private void InitCommands()
        {
            ImportFromDirectoryCommand = new RelayCommand(ImportFromDirectoryExecute, CanImportFromDirectory);
            ImportFromFilesCommand = new RelayCommand(ImportFromFilesExecute, CanImportFromFiles);
            ClearStatsCommand = new RelayCommand(ClearStatsCommandExecute, CanClearStats);
            BuildStatsCommand = new RelayCommand(BuildStatsCommandExecute, CanBuildStats);
            // The lambda reads the static field when the command executes, so Stop cancels the
            // source created by the most recent command; CanExecuteStop keeps it disabled while
            // the field is null.
            StopCommand = new RelayCommand(() => _cancellationTokenSource.Cancel(), CanExecuteStop);
        }
        public ICommand ImportFromDirectoryCommand { get; set; }
        public ICommand ImportFromFilesCommand { get; set; }
        /// <summary>
        /// Expression-bodied, so each read of the property constructs a new RelayCommand.
        /// </summary>
        public ICommand ImportFromSideDatabaseCommand => new RelayCommand(ImportFromSideDatabaseExecute, CanImportFromSideDatabase);
        public ICommand BuildStatsCommand { get; set; }
        public ICommand ClearStatsCommand { get; set; }
        public ICommand StopCommand { get; set; }

        /// <summary>
        /// Bails out if the profiles dialog, the light import check or the PDI check declines. It
        /// then awaits the directory chooser, and a null result ends the command.
        /// </summary>
        public async void ImportFromDirectoryExecute()
        {
            if (!ImportProfilesDialogService.ShowDialogIfRequired())
                return;

            if (!CheckLightImportConsistency())
                return;

            if (!CheckPdiConsistency())
                return;

            var dir = await Task.Factory.StartNew(() =>
                                Workflow.Get<IFileDialogs>().ChooseDirectory());

            if (dir == null)
                return;

            string[] files = null;
            bool hasSupportedFiles = false;

            // Lists every file in the directory and all its subdirectories, then checks whether
            // any has a supported hand history format. An exception is logged and leaves
            // hasSupportedFiles false, so nothing is imported.
            try
            {
                _preventProgressBarUpdates = true;
                files = await Task.Run(() => Directory.GetFiles(dir, "*", SearchOption.AllDirectories));

                hasSupportedFiles = await Task.Run(() => files.Any(HhFileFormatHelper.HasSupportedHhFileFormat));
            }
            catch (Exception e)
            {
                LogSessions.Import.LogException("in ImportViewModel.ImportFromDirectoryExecute", e);
            }
            finally
            {
                // Clears the flag even after an exception, so the commands become available again.
                _preventProgressBarUpdates = false;
            }

            // The whole file list is passed on, not only the supported files;
            // ImportFromDirectoryAsync filters it by hand history extensions.
            if (hasSupportedFiles)
            {
                // The assignment inside the call stores the new source in the static field and
                // passes its token in a single step.
                await ImportFromDirectoryAsync(dir, (_cancellationTokenSource = new CancellationTokenSource()).Token, MinDatePlayedToImport, files);
            }
        }

        public async void ImportFromFilesExecute()
        {
            if (!ImportProfilesDialogService.ShowDialogIfRequired())
                return;

            if (!CheckLightImportConsistency())
                return;

            if (!CheckPdiConsistency())
                return;

            var files = await Task.Factory.StartNew(() => Workflow.Get<IFileDialogs>().ChooseFiles(true));

            // A null or empty selection ends the command without touching any state.
            if (files == null || !files.Any())
                return;

            await ImportLightFromFilesAsync(files.WithHandHistoryFilesExtensions(), (_cancellationTokenSource = new CancellationTokenSource()).Token, MinDatePlayedToImport);
        }

        public async void ImportFromSideDatabaseExecute()
        {
            if (!ImportProfilesDialogService.ShowDialogIfRequired())
                return;

            // Short-circuits, so the PDI check and its dialog run only after the light import
            // check passes.
            if (!CheckLightImportConsistency() || !CheckPdiConsistency())
                return;

            // Opens the database dialog with the saved side server connection, or with a new
            // ServerConnection when none is saved.
            var result = Workflow.Get<IDatabaseDialogService>().ShowDialog(
                ConfigAutoImport.I.SideServerConnection ?? new ServerConnection(),
                DatabaseTypesHelper.AllDatabaseTypes,
                null,
                false,
                false,
                new DatabaseFilterImport());

            // Ends the command when the dialog is cancelled, no connection comes back or the
            // database name is blank.
            if (result == null || result.ServerConnection == null || string.IsNullOrWhiteSpace(result.DatabaseName))
                return;

            await ImportLightFromSideDatabaseAsync(result.ServerConnection, result.DatabaseName, MinDatePlayedToImport, (_cancellationTokenSource = new CancellationTokenSource()).Token);
        }

        public async void BuildStatsCommandExecute()
        {
            if (!ImportProfilesDialogService.ShowDialogIfRequired())
                return;

            if (!CheckLightImportConsistency() || !CheckPdiConsistency())
                return;

            BuildStatsWithoutLightImportStarted.Invoke();
            await BuildStatsAsync((_cancellationTokenSource = new CancellationTokenSource()).Token, MinDatePlayedToImport);
        }

        private void ClearStatsCommandExecute()
        {
            // Only Yes proceeds; No, Cancel or closing the dialog leaves the statistics untouched.
            if (global::Common.Workflow.Get<IMessageDialogService>().
                ShowYesNoCancelDialog(ZenreVex.Properties.MainWindow.AreYouSureClearStats, false) != MessageBoxResult.Yes)
            {
                return;
            }

            UnbuiltHandsProvider.ClearAllStatistics();
            // Recomputes IsDatabaseEmpty, IsStatsBuilt and HasBuiltStatistics so the command
            // states match the cleared data.
            ResetUiAfterImportOrBuildStats();
        }

        /// <summary>
        /// Publishes ManualImportStarted, then counts the unbuilt hands and builds them on
        /// background tasks. Afterwards it records the result text and resets the flags. It is
        /// called directly by the build command and after a light import that was not cancelled.
        /// </summary>
        public async Task BuildStatsAsync(CancellationToken cancellationToken, DateTime minDatePlayed)
        {
            Workflow.EventAggregator.GetEvent<ManualImportStarted>().Publish(null);
            ResetStateForStartLightImport();
            IsBuildingStatistics = true;
            var unbuiltHandsProvider = Workflow.Get<IUnbuiltHandsProvider>();

            using (var observer = new BuildStatsWorkerObserver())
            {
                BuildStatsProgress = new ProgressViewModel(observer);
                observer.OnPreviewStarted();
                observer.PerformingProgresslessOperation = true;

                // DateTime.MinValue means no date limit, so all unbuilt hands are counted. Any
                // other value counts only hands from minDatePlayed onward.
                if (minDatePlayed == DateTime.MinValue)
                {
                    observer.HandsCountToImport = await Task.Factory.StartNew(() => unbuiltHandsProvider.GetUnbuiltHandsCount());
                }
                else
                {
                    observer.CurrentOperationDescription = ZenreVex.Properties.MainWindow.CountingHandsUpToDate;

                    // Stop is disabled while the dated count runs and enabled again once it
                    // returns.
                    AllowStopCommand = false;
                    observer.HandsCountToImport = await Task.Factory.StartNew(() => unbuiltHandsProvider.GetUnbuiltHandsCount(minDatePlayed));
                    AllowStopCommand = true;
                }

                observer.PerformingProgresslessOperation = false;
                observer.CurrentOperationDescription = ZenreVex.Properties.MainWindow.BuildStatsOperationDescription;

                // The database is prepared without progress first. The FirstItemHandled handler
                // switches back to the build description, with progress, as soon as the first hand
                // is handled.
                observer.PerformingProgresslessOperation = true;
                observer.CurrentOperationDescription = ZenreVex.Properties.MainWindow.PreparingDatabase;
                observer.FirstItemHandled += () =>
                {
                    observer.PerformingProgresslessOperation = false;
                    observer.CurrentOperationDescription = ZenreVex.Properties.MainWindow.BuildStatsOperationDescription;
                };

                await Task.Factory.StartNew(() =>
                    {
                        // Uses the same MinValue test as the count, so the hands built match the
                        // hands counted.
                        ImportHelper.BuildStats(minDatePlayed == DateTime.MinValue ? unbuiltHandsProvider.GetUnbuiltHands() :
                            unbuiltHandsProvider.GetUnbuiltHands(minDatePlayed), cancellationToken, observer);
                    });

                // Cancellation is checked only after the build task returns.
                // ResetUiAfterImportOrBuildStats may still clear IsImportCompleted if unbuilt
                // hands remain.
                if (cancellationToken.IsCancellationRequested)
                    IsStopped = true;
                else
                    IsImportCompleted = true;

                // For example, 1200 processed hands over an ElapsedTime of 205 seconds give a time
                // field of 00:03:25 under the hh\:mm\:ss format, after the count and the speed
                // passed through Rounded(0).
                BuildStatsProgressResult = $"{ZenreVex.Properties.MainWindow.BuildingStatistics}: {observer.HandsProcessedCount} "
                    + $"{ZenreVex.Properties.MainWindow.Hands}, " +
                    $"{observer.Speed.Rounded(0)} {ZenreVex.Properties.MainWindow.HandsPerSecond}, " +
                    $"{observer.ElapsedTime.ToString("hh\\:mm\\:ss")}";
                IsBuildingStatistics = false;
                IsImporting = false;

                ResetUiAfterImportOrBuildStats();

                // Makes WPF query CanExecute again, so the buttons reflect the new flags without
                // waiting for user input.
                CommandManager.InvalidateRequerySuggested();

                // Published on a separate task that is not awaited, so BuildStatsAsync returns
                // without waiting for subscribers.
                Task.Factory.StartNew(() =>
                {
                    Workflow.EventAggregator.GetEvent<ManualImportStopped>().Publish(null);
                });
            }
        }

        /// <summary>
        /// Passes when the hand history is already marked consistent or the database is empty; an
        /// empty database also sets the flag for later calls. Otherwise only a Yes answer to the
        /// warning passes.
        /// </summary>
        private bool CheckLightImportConsistency()
        {
            if (DatabaseService.IsHandHistoryConstistent)
                return true;

            if (DatabaseService.IsDatabaseEmpty())
            {
                DatabaseService.IsHandHistoryConstistent = true;
                return true;
            }

            return Workflow.Get<IMessageDialogService>()
                       .ShowYesNoCancelDialog(ZenreVex.Properties.MainWindow.LighImportConsistencyWarning, false) ==
                   MessageBoxResult.Yes;
        }

        /// <summary>
        /// Passes when players PDI is marked consistent or no built hands exist, in which case the
        /// flag is set. Otherwise only a Yes answer to the error dialog passes.
        /// </summary>
        private bool CheckPdiConsistency()
        {
            if (DatabaseService.IsPlayersPdiConsistent)
                return true;

            if (!new UnbuiltHandsProvider().HasBuiltHands())
            {
                DatabaseService.IsPlayersPdiConsistent = true;
                return true;
            }

            return Workflow.Get<IMessageDialogService>()
                       .ShowYesNoCancelDialog(ZenreVex.Properties.MainWindow.BuildStatsConsistencyError, true) ==
                   MessageBoxResult.Yes;
        }

        private async Task ImportFromDirectoryAsync(string directory, CancellationToken cancellationToken,
            DateTime minDatePlayed, string[] files = null)
        {
            // The directory is saved to the import config before any file is read.
            ConfigImport.I.LastImportDirectory = directory;
            ConfigImport.I.Save();

            // When the filtered list is null, the file list comes from
            // HandsFromFilesProvider.GetHhFiles for the directory.
            var hands = (files.WithHandHistoryFilesExtensions() ?? HandsFromFilesProvider.GetHhFiles(directory));
            await ImportLightFromFilesAsync(hands, cancellationToken, minDatePlayed);
        }

        /// <summary>
        /// Resolves the side tracker service on a background task and records a telemetry event
        /// naming the tracker. It then imports that database's hands from minDatePlayed onward and
        /// hands control to ResetUiAfterLightImportAsync.
        /// </summary>
        private async Task ImportLightFromSideDatabaseAsync(ServerConnection sc, string databaseName, DateTime minDatePlayed, CancellationToken cancellationToken)
        {
            var lightImportObserver = new LightImportObserver();

            PrepareUiForLightImport(lightImportObserver);

            var iSideTrackerDbService =
                    await Task.Factory.StartNew(() => SideTrackersHelper.GetSideTrackerService(sc, databaseName));

            Telemetric.Main.TrackEvent(TeleEvents.ImportFromSideDatabaseStarted, new Dictionary<string, string>()
            {
                { TeleProperties.SideTrackerDatabase, SideTrackersHelper.GetSideTracker(iSideTrackerDbService) }
            }, null);

            await Task.Factory.StartNew(
                    () =>
                        ImportHelper.ImportLightFromHh(iSideTrackerDbService.GetAllHands(minDatePlayed), cancellationToken, lightImportObserver, minDatePlayed));

            await ResetUiAfterLightImportAsync(lightImportObserver, cancellationToken, minDatePlayed);
        }

        private async Task ImportLightFromFilesAsync(IEnumerable<string> files, CancellationToken cancellationToken, DateTime minDatePlayed)
        {
            // A null list only logs a warning; the UI state, the events and ManualImportStarted
            // are left untouched.
            if (files == null)
            {
                LogSessions.Import.LogErrorUnqiue("files == null in ImportLightFromFilesAsync", null, Level.Warning);
                return;
            }

            var lightImportObserver = new LightImportObserver();

            PrepareUiForLightImport(lightImportObserver);
            // The count is taken before progressless mode is turned off, so the progress bar has a
            // total once the import starts.
            lightImportObserver.FilesToImportCount = await Task.Run(() => files.Count());
            lightImportObserver.PerformingProgresslessOperation = false;

            await Task.Factory.StartNew(
                () => ImportHelper.ImportLightFromFiles(files, cancellationToken, lightImportObserver, minDatePlayed));

            await ResetUiAfterLightImportAsync(lightImportObserver, cancellationToken, minDatePlayed);

        }

        /// <summary>
        /// Builds the light import summary and then takes one of two paths. On cancellation it
        /// resets the UI and publishes ManualImportStopped. Otherwise it chains into
        /// BuildStatsAsync with the same token, so Stop during the build cancels the same source.
        /// </summary>
        private async Task ResetUiAfterLightImportAsync(LightImportObserver lightImportObserver, CancellationToken cancellationToken, DateTime minDatePlayed)
        {
            LightImportProgressResult = $"{ZenreVex.Properties.MainWindow.LoadingHandHistories}: {lightImportObserver.ProgressDetails}, {lightImportObserver.ElapsedTime.ToString("hh\\:mm\\:ss")}";

            IsLightImporting = false;

            if (cancellationToken.IsCancellationRequested)
            {
                // Cleared because no build ran after the cancelled import.
                BuildStatsProgressResult = null;
                IsStopped = true;
                IsImporting = false;
                ResetUiAfterImportOrBuildStats();

                CommandManager.InvalidateRequerySuggested();

                Task.Factory.StartNew(() =>
                {
                    Workflow.EventAggregator.GetEvent<ManualImportStopped>().Publish(null);
                });
            }
            else
            {
                BuildStatsAfterLightImportStarted.Invoke();
                await BuildStatsAsync(cancellationToken, minDatePlayed);
            }
        }

        /// <summary>
        /// Runs synchronously on the caller's thread, including the wait for player base stats. The
        /// progress view model is bound to the observer before OnPreviewStarted, and each
        /// description change is followed by OnOperationChanged.
        /// </summary>
        private void PrepareUiForLightImport(LightImportObserver lightImportObserver)
        {
            if (IsDatabaseEmpty)
                FirstLightImportStarted.Invoke();
            else
                NotFirstLightImportStarted.Invoke();

            Workflow.EventAggregator.GetEvent<ManualImportStarted>().Publish(null);
            IsLightImporting = true;
            ResetStateForStartLightImport();
            LightImportProgress = new ProgressViewModel(lightImportObserver);
            lightImportObserver.OnPreviewStarted();

            lightImportObserver.PerformingProgresslessOperation = true;
            lightImportObserver.CurrentOperationDescription = ZenreVex.Properties.MainWindow.LoadingPlayersBaseStats;
            lightImportObserver.OnOperationChanged();

            // Import does not start until the players base stats repository has finished loading
            // players.
            Workflow.Get<PlayersBaseStatsRepository>().WaitLoadingPlayers();

            lightImportObserver.CurrentOperationDescription = ZenreVex.Properties.MainWindow.LoadingHandHistoriesIntoDb;
            lightImportObserver.OnOperationChanged();

            lightImportObserver.OnStarted();
        }

        /// <summary>
        /// Called at the start of both phases, so a stop or completion left over from an earlier
        /// run does not show.
        /// </summary>
        private void ResetStateForStartLightImport()
        {
            IsImporting = true;
            IsStopped = false;
            IsImportCompleted = false;
        }

        /// <summary>
        /// IsStatsBuilt is true only when the database is non-empty and has no unbuilt hands. For
        /// example, a finished build that still leaves dated-out unbuilt hands turns
        /// IsImportCompleted back to false.
        /// </summary>
        private void ResetUiAfterImportOrBuildStats()
        {
            var unbuiltHandsProvider = Workflow.Get<IUnbuiltHandsProvider>();
            IsDatabaseEmpty = DatabaseService.IsDatabaseEmpty();
            IsStatsBuilt = !IsDatabaseEmpty && !unbuiltHandsProvider.HasUnbuiltHands();

            HasBuiltStatistics = unbuiltHandsProvider.HasBuiltHands();
            if (IsImportCompleted)
                IsImportCompleted = IsStatsBuilt;
        }

        private bool CanImportFromDirectory()
        {
            return !_preventProgressBarUpdates;
        }

        private bool CanImportFromFiles()
        {
            return !_preventProgressBarUpdates;
        }

        /// <summary>
        /// Clearing needs no import running, some built hands, a non-empty database and no
        /// directory scan in progress.
        /// </summary>
        private bool CanClearStats()
        {
            return !IsImporting && HasBuiltStatistics && !IsDatabaseEmpty && !_preventProgressBarUpdates;
        }

        /// <summary>
        /// Building needs no import running, a non-empty database and statistics that are not yet
        /// fully built.
        /// </summary>
        private bool CanBuildStats()
        {
            return IsImporting == false && IsDatabaseEmpty == false && IsStatsBuilt == false && !_preventProgressBarUpdates;
        }

        /// <summary>
        /// Stop needs a created token source, an import in progress and AllowStopCommand, which is
        /// false during the dated hand count.
        /// </summary>
        private bool CanExecuteStop()
        {
            return _cancellationTokenSource != null && IsImporting && AllowStopCommand && !_preventProgressBarUpdates;
        }

        private bool CanImportFromSideDatabase()
        {
            return !_preventProgressBarUpdates;
        }
    }
}
