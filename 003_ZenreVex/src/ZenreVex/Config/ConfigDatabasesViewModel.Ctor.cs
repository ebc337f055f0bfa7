using Common;
using ZenreVex.Database;

namespace ZenreVex.Config
{
    public partial class ConfigDatabasesViewModel
    {
        /// <summary>The databases page as the server settings stand now, its commands joined to their Execute methods.</summary>
        public ConfigDatabasesViewModel()
        {
            this.isLoading = true;
            this.IsCustomPgServer = ConfigDbServer.I.IsUsingCustomServer;
            this.CustomServerDatabaseName = ConfigDbServer.I.CustomServerDatabaseName;
            this.DatabaseClusterPath = ConfigDbServer.I.DataDirectory;
            this.isLoading = false;

            this.RemoveDatabaseCommand = new RelayCommand<DatabaseViewModel>(this.RemoveDatabaseExecute);
            this.ActivateDatabaseCommand = new RelayCommand<DatabaseViewModel>(this.ActivateDatabaseExecute);
            this.CreateDatabaseCommand = new RelayCommand(this.CreateDatabaseExecute, this.IsDatabaseListEmpty);
            this.ConnectToCustomServerCommand = new RelayCommand(this.ConnectToCustomServerExecute);
            this.OpenPgAdminCommand = new RelayCommand(this.OpenPgAdminExecute);
            this.ChangeDatabaseClusterCommand = new RelayCommand(this.ChangeDatabaseClusterExecute);
            this.OpenDatabaseClusterFolderCommand = new RelayCommand(this.OpenDatabaseClusterFolderExecute);
        }
    }
}
