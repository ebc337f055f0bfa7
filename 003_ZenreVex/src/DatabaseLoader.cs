/*
 * Prepares PostgreSQL at startup. A configured custom server is tested first and is dropped from
 * the saved settings if it is unreachable. The bundled server's data cluster is then created if
 * needed, old server logs are pruned, and the bundled server is started unless it is already
 * running. Blocking connection and file work runs on pool threads through Task.Factory.StartNew,
 * and progress text goes to the supplied observer. If the bundled server fails to start, the user
 * sees an error and is offered a dialog to pick an external server, which is saved to
 * configuration; cancelling that dialog shuts the application down.
 */
using System;
using System.Threading.Tasks;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Properties;

namespace ZenreVex
{
    public class DatabaseLoader
    {
        public static async Task LoadAsync(ILoadStatusObserver observer)
        {
            if (ConfigDbServer.I.IsUsingCustomServer)
            {
                // Verification runs only after a successful connection, because && short-circuits.
                bool isConnectionSuccesefull = await Task.Factory.StartNew(() =>
                        DatabaseService.TryConnect() && DatabaseService.VerifyDatabase()
                );
                
                if (isConnectionSuccesefull)
                {
                    LogSessions.Database.LogMessage("Connection to custom posgres server is successfull");
                }
                else
                {
                    LogSessions.Database.LogMessage("Failed to connect to custom postgres server");

                    // Falling back clears the custom-server flag and saves it, so later startups
                    // stop trying the unreachable server.
                    ConfigDbServer.I.IsUsingCustomServer = false;
                    ConfigDbServer.I.Save();
                }
            }

            // The cluster step runs even when a custom server is in use, and it is awaited before
            // the server check because starting the bundled server needs an initialised data
            // directory.
            await Task.Factory.StartNew(() => CreateDataDirectoryIfNotExists(ConfigDbServer.I.DataDirectory, observer)); //Creating database cluster.
            DatabaseLogFilesHelper.RemoverExpiredLogFiles();

            // A server that is already running is only logged as a warning, and the start is
            // skipped.
            bool isServerActive = await PgBundledServerHelper.IsServerActiveAsync(ConfigDbServer.I.DataDirectory, LogSessions.Database);

            if (isServerActive)
            {
                LogSessions.Database.LogWarning("Bundled server is already running. Probably server failed to stop after the last shutdown. Consider installing external PostgreSQL server.");
            }
            else
            {
                observer.OnStatusChanged("Starting database server...");

                LogSessions.Database.LogMessage($"Starting bundled server  on {ConfigDbServer.I.DataDirectory}: {ConfigDbServer.I.ServerConnection.Port}...");

                try
                {
                    await PgBundledServerHelper.StartServerAsync(ConfigDbServer.I.DataDirectory, ConfigDbServer.I.ServerConnection.Port, DatabaseLogFilesHelper.GetLogFileName());
                    LogSessions.Database.LogMessage("PostgreSQL bundled server successfully started on " + ConfigDbServer.I.DataDirectory);
                }
                catch (Exception ex)
                {
                    LogSessions.Database.LogException($"Can't start database server on {ConfigDbServer.I.DataDirectory}: {ConfigDbServer.I.ServerConnection.Port}", ex);

                    new MessageBoxDialogService().ShowOkDialog(MainWindow.CantConnectToBundledPostgres
                        + " " + MainWindow.AlsoDeleteFolderMayHelp
                        + " " + ConfigDbServer.I.DataDirectory);

                    // The dialog is prefilled with the saved custom connection and database name,
                    // with a fixed default name when none is saved; a null result means the user
                    // cancelled.
                    DatabaseDialogResult dbResult = new DatabaseDialogServiceService().ShowDialog(ConfigDbServer.I.CustomServerConnection,
                        DatabaseTypes.TELVAREL3, ConfigDbServer.I.CustomServerDatabaseName ?? "CalsaLia3", true, true);

                    if (dbResult == null)
                    {
                        LogSessions.Database.LogMessage("PostgreSQL server dialog canceled. Closing application...");
                        ApplicationHelper.ShutDown();
                    }
                    else
                    {
                        LogSessions.Database.LogMessage($"User selected external postgres server {dbResult.ServerConnection}/{dbResult.DatabaseName}");

                        ConfigDbServer.I
                            .SetCustomServer(dbResult.ServerConnection, dbResult.DatabaseName)
                            .Save();
                    }
                }
            }
        }

        /// <summary>
        /// Checks for the named database on the given server and creates it only when it is absent;
        /// the observer may be null here.
        /// </summary>
        public static async Task CreateDatabaseIfNotExists(string databaseName, ServerConnection sc, ILoadStatusObserver observer)
        {
            bool databaseExists = await Task.Factory.StartNew(() => PgDatabaseHelper.DatabaseExists(databaseName, sc));

            if (!databaseExists)
            {
                LogSessions.Database.LogMessage($"Creating database : {sc}; {databaseName}");

                observer?.OnStatusChanged("Creating database...");

                await Task.Factory.StartNew(() => DatabaseService.CreateDatabase(sc, databaseName));
            }
        }

        private static void CreateDataDirectoryIfNotExists(string dataDirectory, ILoadStatusObserver observer)
        {
            if (!PgBundledServerHelper.IsDatabaseCluster(dataDirectory))
            {
                LogSessions.Database.LogMessage("Initializing database cluseter on " + dataDirectory);
                observer.OnStatusChanged("Initializing database cluster...");                
                // Any existing folder that is not a valid cluster is deleted first, so its
                // contents are lost before initialisation.
                DirectoryHelper.DeleteIfExists(dataDirectory);
                PgBundledServerHelper.InitDatabaseCluster(dataDirectory);
            }
        }
    }
}
