/*
 * Runs application startup in two forms. LoadAsync is the full path: it checks for administrator
 * rights, prepares and updates the database, initializes the module, and connects to the server
 * for the key. It then fetches version info, applies a required update, and loads trial or license
 * details, reporting progress through the observer. ComponentLoad is a shorter synchronous path
 * with no server traffic: it makes sure the bundled database server is running and then
 * initializes the same module. Both set ConnectionProvider to ConfigDbServer.I before the module
 * initializes.
 */
using ClientServerCommon;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.Providers;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Properties;
using ZenreVex.Telemetry;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ZenreVex
{
    public class Loader
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static async Task<bool> LoadAsync(ILoadStatusObserver observer)
        {
            // Timing starts here so LoadingClock measures the whole LoadAsync run.
            LoadingClock = System.Diagnostics.Stopwatch.StartNew();
            LogSessions.Enable();
            LogSessions.OnStart();

            // Without elevation the user is told to restart as administrator, the event is
            // recorded and shutdown is requested.
            if (!WindowsRolesHelper.IsAdministrator())
            {
                System.Windows.MessageBox.Show(
                    "Please, start application from Administrator. (Right click on calsalia's icon -> Run as Administrator)");
                Telemetric.Main.TrackEvent(TeleEvents.RunNotFromAdmin);
                ApplicationHelper.ShutDown();
            }

            UpdateFirstRunner.Run(new Update3_1_17());

            observer.OnStatusChanged("Connecting to database...");

            LogSessions.Config.LogString("ConfigDbServer", JsonHelper.Serialize(ConfigDbServer.I));

            await DatabaseLoader.LoadAsync(observer);

            // Only the default server is managed here. A database that exists but is not fully
            // built is dropped, so the create step that follows rebuilds it from scratch. A
            // database that is already built is left as it is.
            if (!ConfigDbServer.I.IsUsingCustomServer)
            {
                // The existence and build checks run on a task, off the calling thread.
                if (await Task.Factory.StartNew(() => ConfigDbServer.I.DatabaseName.DatabaseExists(ConfigDbServer.I.ServerConnection) && !DatabaseService.IsBuilt(ConfigDbServer.I.ServerConnection, ConfigDbServer.I.DatabaseName)))
                {
                    PgDatabaseHelper.DropDatabase(ConfigDbServer.I.ServerConnection, ConfigDbServer.I.DatabaseName);
                }

                await DatabaseLoader.CreateDatabaseIfNotExists(ConfigDbServer.I.DatabaseName, ConfigDbServer.I.ServerConnection, observer);
            }

            // Assigned before the schema update and module initialization that follow.
            ConnectionProvider.IConnectionProvider = ConfigDbServer.I;

            await Task.Factory.StartNew(DatabaseService.UpdateDatabase);

            var pgVersion = PgDatabaseHelper.GetVersion();
            LogSessions.Database.LogString("PostgreSQL version", pgVersion);
            Telemetric.SetContextProperty(TeleProperties.PgVersion, pgVersion);

            observer.OnStatusChanged("Loading application...");
            await Task.Factory.StartNew(() => new ZenreVexModule().Initialize(null));

            ZenreVexModule.OverrideMetadata();

            // The observer is put into the disconnected state first, because the key request below
            // retries until a connection is made. OnReconnected marks that the connection
            // succeeded.
            observer.OnConnectionLost();

            // The instance resolved from Workflow is registered back, and the same sender handles
            // every later request in this method.
            EncryptedMessageSender encryptedMessageSender = Workflow.Get<EncryptedMessageSender>();
            Workflow.RegisterInstance(encryptedMessageSender);

            await encryptedMessageSender.RequestKeyUntilConnectedAsync(observer);
            observer.OnReconnected();
            LogSessions.Main.LogMessage("Connected to server");

            VersionInfo versionInfo = await encryptedMessageSender.RequestUntilConnectedAsync(
                new VersionInfoRequest
                {
                    CurrentClientVersion = VersionProvider.CurrentVersion
                }, observer);

            // An update is downloaded only when the server marks it as required and its version
            // differs from the client's. A required version equal to the current one skips the
            // download.
            if (versionInfo.IsRequired && versionInfo.CurrentVersion != VersionProvider.CurrentVersion)
            {
                observer.OnStatusChanged(MainWindow.DownloadingRequiredUpdate);
                await UpdateHelper.DownloadAndUpdate(new DownloadProgressObserver());
            }

            // Stored only after any required update has finished.
            VersionProvider.VersionInfo = versionInfo;
            ExternalUrlProvider.ReadLinksFromVersionInfo(versionInfo);

            var serialKey = SerialKeyProvider.SerialKey;

            // Clients without a serial key ask for trial details, and clients with one ask for
            // license details. In both branches the sender's Decryptor is copied into
            // LicenseProvider after the request, because each answer is read through it.
            if (!serialKey.HasValue)
            {
                Telemetric.SetContextProperty(TeleProperties.HasSerialKey, false);
                LicenseProvider.TrialInfoAnswer = await encryptedMessageSender.RequestUntilConnectedAsync(
                    new TrialInfoRequest(), observer);
                LicenseProvider.Decryptor = encryptedMessageSender.Decryptor;

                if (LicenseProvider.TrialInfoAnswer.TrialInfo(LicenseProvider.Decryptor).IsActive)
                {
                    Telemetric.SetContextProperty(TeleProperties.HasActiveTrial, true);
                }
                else
                {
                    Telemetric.SetContextProperty(TeleProperties.HasActiveTrial, false);
                }

                Telemetric.SetContextProperty(TeleProperties.HasExpiredTrial, !LicenseProvider.TrialInfoAnswer.TrialInfo(LicenseProvider.Decryptor).IsActive);
                Telemetric.Main.TrackMetric(TeleMetrics.TrialDaysLeft, LicenseProvider.TrialInfoAnswer.TrialInfo(LicenseProvider.Decryptor).DaysLeft);
            }
            else
            {
                Telemetric.SetContextProperty(TeleProperties.HasSerialKey, true);
                LicenseProvider.LicenseInfoAnswer = await encryptedMessageSender.RequestUntilConnectedAsync(
                    new LicenseInfoRequest(), observer);
                LicenseProvider.Decryptor = encryptedMessageSender.Decryptor;

                // The days metric is always positive. An active subscription reports days
                // remaining (DateEnds minus now), and an expired one reports days since expiry
                // (now minus DateEnds). For example, a subscription that ended 3 days ago reports
                // 3.
                if (LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).IsActive)
                {
                    Telemetric.SetContextProperty(TeleProperties.HasActiveSubscription, true);
                    Telemetric.Main.TrackMetric(TeleMetrics.DaysSubscriptionLeft,
                        (LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).DateEnds - DateTime.Now).TotalDays);
                }
                else
                {
                    Telemetric.SetContextProperty(TeleProperties.HasExpiredSubsctiption, true);
                    Telemetric.Main.TrackMetric(TeleMetrics.DaysSubscriptionLeft,
                        (DateTime.Now - LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).DateEnds).TotalDays);
                }

                // Runs only for clients with a serial key, after the subscription state is known.
                ModelModule.RemoveHighlyLockedMultiEntities<HudProfile>();
                ModelModule.RemoveHighlyLockedMultiEntities<PopupProfile>();

                Telemetric.SetContextProperty(TeleProperties.NLMaxBB, LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).NlCashMaxBb);
                Telemetric.SetContextProperty(TeleProperties.LimMaxBB, LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).LimCashMaxBb);
                Telemetric.SetContextProperty(TeleProperties.TrnyMaxBuyIn, LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).MaxBuyIn);
            }

            // No path in this method returns false.
            return true;
        }

        /// <summary>
        /// Unlike LoadAsync, this path has no administrator check, no schema update, no version
        /// check and no license requests. It also loads proto metadata before the module
        /// initializes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ComponentLoad()
        {
            LogSessions.Enable();
            LogSessions.OnStart();

            new global::Common.CommonModule().Initialize();

            // The bundled server is started only if it is not already active in the configured
            // data directory.
            if (!PgBundledServerHelper.IsServerActive(ConfigDbServer.I.DataDirectory, LogSessions.Database))
            {
                PgBundledServerHelper.StartServer(ConfigDbServer.I.DataDirectory, ConfigDbServer.I.BundledServerConnection.Port, null);
            }

            ConnectionProvider.IConnectionProvider = ConfigDbServer.I;
            ModelModule.LoadProtoMetadata();
            new ZenreVexModule().Initialize(null);
            ZenreVexModule.OverrideMetadata();
        }

        /// <summary>
        /// Set only by LoadAsync, so it stays null if only ComponentLoad has run.
        /// </summary>
        public static System.Diagnostics.Stopwatch LoadingClock;
    }
}
