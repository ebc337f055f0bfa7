/*
 * Backs a settings page that lists the databases on the bundled PostgreSQL server and lets the
 * user select, create, drop or activate one, connect to a custom server, or move the data cluster.
 * Load and GetDatabasesAsync fill Databases on a worker task, and the entry whose name matches the
 * configured bundled database becomes SelectedDatabase. Each configuration change clones
 * ConfigDbServer.I, edits the clone and passes it to SwitchConfigAndRestartApp. That method starts
 * an external helper with the serialized config and shuts this application down, so the live
 * config object is never edited here.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Hud;
using ZenreVex.Properties;
using System.IO;
using System.Windows.Input;
using Npgsql;

namespace ZenreVex.Config
{
    public partial class ConfigDatabasesViewModel : ObservableObject
    {
        /// <summary>
        /// Read only in the IsCustomPgServer setter, where true suppresses the reload that clearing
        /// the flag would otherwise start.
        /// </summary>
        private bool isLoading;
        private DatabaseViewModel selectedDatabase;
        private bool isCustomPgServer;
        private string customServerDatabaseName;
        private string databaseClusterPath;
        private ObservableCollection<DatabaseViewModel> databases;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task Load()
        {
            // When IsCustomPgServer is true the server check is skipped and Databases stays as it
            // was; a stopped bundled server also leaves it untouched.
            var isServerActive = !this.IsCustomPgServer && await PgBundledServerHelper.IsServerActiveAsync(ConfigDbServer.I.DataDirectory, Common.LogSessions.Database);
            if (isServerActive)
            {
                this.Databases = (await this.GetDatabasesAsync()).ToObservableCollection();
                // FirstOrDefault leaves SelectedDatabase null when no listed name equals
                // BundledServerDatabaseName.
                this.SelectedDatabase = this.Databases.FirstOrDefault(x => x.Name == ConfigDbServer.I.BundledServerDatabaseName);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<List<DatabaseViewModel>> GetDatabasesAsync()
        {
            // The synchronous query runs through GetDatabasesInternal on a task-pool task, so the
            // awaiting thread is not blocked while the server is queried.
            var databases = await Task<List<DatabaseViewModel>>.Factory.StartNew(this.GetDatabasesInternal);
            return databases;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<DatabaseViewModel> GetDatabases()
        {
            // Lazy sequence: every enumeration reruns the list query plus one size query per
            // database, which is why GetDatabasesInternal materializes it once with ToList.
            var databases = PgDatabaseHelper.GetAllDatabases(ConfigDbServer.I.BundledServerConnection).Select(database => new DatabaseViewModel(database, PgDatabaseHelper.GetDatabaseSizeString(ConfigDbServer.I.BundledServerConnection, database)));
            return databases;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenPgAdminExecute()
        {
            // Launches pgadmin from the bundled server's bin directory; Process.Start throws if
            // that file is absent.
            Process.Start(Path.Combine(PgBundledServerHelper.PgsqlBinDirectory, "pgadmin.exe"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConnectToCustomServerExecute()
        {
            // The dialog is prefilled with the stored custom connection and database name, falling
            // back to a fixed name when none is stored; a null result means the user cancelled.
            DatabaseDialogResult databaseDialogResult = Workflow.Get<IDatabaseDialogService>().ShowDialog(ConfigDbServer.I.CustomServerConnection, DatabaseTypes.TELVAREL3, ConfigDbServer.I.CustomServerDatabaseName ?? "Hand2Note3", false, true, null);
            if (databaseDialogResult == null) return;
            // When a custom server is already in use and database name, host and port all equal
            // the current ones, no switch or shutdown happens; other connection fields are not
            // compared.
            if (ConfigDbServer.I.IsUsingCustomServer && databaseDialogResult.DatabaseName == ConfigDbServer.I.CustomServerDatabaseName && databaseDialogResult.ServerConnection.Host == ConfigDbServer.I.CustomServerConnection.Host && databaseDialogResult.ServerConnection.Port == ConfigDbServer.I.CustomServerConnection.Port)
            {
                return;
            }

            // The clone carries the new settings to the helper process while ConfigDbServer.I
            // stays unchanged in this process.
            var configDbServer = ConfigDbServer.I.CloneByProto<ConfigDbServer>();
            configDbServer.IsUsingCustomServer = true;
            configDbServer.CustomServerConnection = databaseDialogResult.ServerConnection;
            configDbServer.CustomServerDatabaseName = databaseDialogResult.DatabaseName;
            this.SwitchConfigAndRestartApp(configDbServer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateDatabaseExecute()
        {
            // Before Load has filled the list there is nothing to add to.
            if (this.Databases == null) return;
            // The entry exists only in memory, in edit mode and with no size text; nothing is
            // created on the server here.
            var database = new DatabaseViewModel("new database", null) { IsInEditMode = true };
            this.Databases.Add(database);
            this.SelectedDatabase = database;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActivateDatabaseExecute(DatabaseViewModel database)
        {
            if (database == null) return;
            // Activation always switches to the bundled server, even from a custom one, and
            // records the chosen name as the bundled database.
            var configDbServer = ConfigDbServer.I.CloneByProto<ConfigDbServer>();
            configDbServer.IsUsingCustomServer = false;
            configDbServer.BundledServerDatabaseName = database.Name;
            this.SwitchConfigAndRestartApp(configDbServer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveDatabaseExecute(DatabaseViewModel database)
        {
            if (database == null) return;
            // Only an explicit Yes proceeds; No and Cancel both abort.
            if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog($"{Properties.Config.AreYouSureRemoveDatabase} \"{database.Name}\"?", false) != MessageBoxResult.Yes) return;

            try
            {
                // The drop runs before the list changes, so if it throws an NpgsqlException the
                // entry stays and only the message is shown; other exception types propagate.
                PgDatabaseHelper.DropDatabase(ConfigDbServer.I.BundledServerConnection, database.Name);

                if (this.Databases == null) return;
                this.Databases.Remove(database);
                // Selection moves to the first remaining database, or to null when the list is now
                // empty.
                this.SelectedDatabase = this.Databases.FirstOrDefault();
            }
            catch (NpgsqlException exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeDatabaseClusterExecute()
        {
            string path = Workflow.Get<IFileDialogs>().ChooseDirectory();
            // Null means the picker was cancelled; picking the current data directory does
            // nothing.
            if (path != null && path != ConfigDbServer.I.DataDirectory)
            {
                // A folder that is not already a cluster gets a fixed subfolder name appended, so
                // the cluster lives inside the chosen folder rather than in it directly.
                if (!PgBundledServerHelper.IsDatabaseCluster(path))
                {
                    path += "\\h2ndb";
                }

                var configDbServer = ConfigDbServer.I.CloneByProto<ConfigDbServer>();
                configDbServer.CustomDataDirectory = path;
                this.SwitchConfigAndRestartApp(configDbServer);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenDatabaseClusterFolderExecute()
        {
            // UseShellExecute hands the directory path to the shell, which opens it in the default
            // folder viewer.
            Process.Start(new ProcessStartInfo(ConfigDbServer.I.DataDirectory) { UseShellExecute = true });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SwitchConfigAndRestartApp(ConfigDbServer config)
        {
            // The whole new configuration travels as one command-line argument of serialized text;
            // shutdown follows at once without waiting for the helper.
            Process.Start("SwitchDatabase.exe", ProtoHelper.SerializeToString(config));
            ApplicationHelper.ShutDown();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void LoadDatabases()
        {
            // Only when the stored config uses a custom server does this start the bundled server
            // (on the bundled port, if stopped) and reload; Load then passes its own check because
            // the setter has already set IsCustomPgServer to false.
            if (ConfigDbServer.I.IsUsingCustomServer)
            {
                var isServerActive = await PgBundledServerHelper.IsServerActiveAsync(ConfigDbServer.I.DataDirectory, Common.LogSessions.Database);
                if (!isServerActive)
                {
                    await PgBundledServerHelper.StartServerAsync(ConfigDbServer.I.DataDirectory, ConfigDbServer.I.BundledServerConnection.Port, DatabaseLogFilesHelper.GetLogFileName());
                }

                await this.Load();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsDatabaseListEmpty()
        {
            // Returns false only when the list exists and holds an entry in edit mode; a null
            // list, or one with no editing entry, yields true.
            if (this.Databases?.Any(x => x.IsInEditMode) ?? false)
            {
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<DatabaseViewModel> GetDatabasesInternal()
        {
            // ToList forces the lazy query to run here, on the worker task started by
            // GetDatabasesAsync.
            return this.GetDatabases().ToList();
        }

        public DatabaseViewModel SelectedDatabase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.selectedDatabase; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // No equality check, so assigning the same value still raises PropertyChanged.
                this.selectedDatabase = value;
                this.RaisePropertyChanged(nameof(this.SelectedDatabase));
            }
        }

        public bool IsCustomPgServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.isCustomPgServer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Unlike the other setters, assigning the current value raises nothing and starts
                // no reload.
                if (this.isCustomPgServer == value) return;
                this.isCustomPgServer = value;

                this.RaisePropertyChanged(nameof(this.IsCustomPgServer));
                // Clearing the flag outside loading fires LoadDatabases without awaiting it.
                if (!this.isLoading && false == value)
                {
                    this.LoadDatabases();
                }
            }
        }

        public string CustomServerDatabaseName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.customServerDatabaseName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.customServerDatabaseName = value;
                this.RaisePropertyChanged(nameof(this.CustomServerDatabaseName));
            }
        }

        public string DatabaseClusterPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.databaseClusterPath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.databaseClusterPath = value;
                this.RaisePropertyChanged(nameof(this.DatabaseClusterPath));
            }
        }

        public ObservableCollection<DatabaseViewModel> Databases
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.databases; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.databases = value;
                this.RaisePropertyChanged(nameof(this.Databases));
            }
        }

        /// <summary>
        /// Takes a DatabaseViewModel parameter; the Execute methods of the same name return early
        /// on null.
        /// </summary>
        public RelayCommand<DatabaseViewModel> RemoveDatabaseCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public RelayCommand<DatabaseViewModel> ActivateDatabaseCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public ICommand CreateDatabaseCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public ICommand ConnectToCustomServerCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public ICommand OpenPgAdminCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Selecting a new folder here restarts the application through the helper, so nothing
        /// after it runs in this process.
        /// </summary>
        public ICommand ChangeDatabaseClusterCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public ICommand OpenDatabaseClusterFolderCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
