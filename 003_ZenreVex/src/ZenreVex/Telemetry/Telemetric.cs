/*
 * Sends the application's usage telemetry through one shared Application Insights client, which a
 * static constructor sets up with session, user, version and device context. Code elsewhere can
 * attach context properties, send events with name/value metric pairs, or send an event only once
 * per process. The constructor also subscribes to the application-closing and
 * manual-import-started events, so those are reported with no explicit call. The TeleProperties,
 * TeleMetrics and TeleEvents classes hold the display names used as property keys, metric keys and
 * event names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using Common;
using ZenreVex.Hud;
using ZenreVex.Import;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility.Implementation;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Telemetry
{
    public class Telemetric
    {
        /// <summary>
        /// Runs once, before the first use of any static member of Telemetric, so the two event
        /// subscriptions exist only from that point on: a closing or import event published earlier
        /// is not reported.
        /// </summary>
        static Telemetric()
        {
            TrackedOneTimeEvents = new HashSet<string>();

            Main = new TelemetryClient
            {
                InstrumentationKey = "YOUR_INSTRUMENTATION_KEY"
            };

            // A fresh GUID is made each time the process initialises this class, so each run of
            // the application counts as its own session.
            Main.Context.Session.Id = Guid.NewGuid().ToString();
            // The machine fingerprint serves as both user id and account id, and is also copied
            // into a custom context property below.
            Main.Context.User.Id = new FingerPrintProvider().GetFingerPrint();
            Main.Context.User.AccountId = Main.Context.User.Id;
            Main.Context.Component.Version = VersionProvider.CurrentVersion;

            Main.Context.Device.Language = CultureInfo.InstalledUICulture.Name;
            Main.Context.Device.OperatingSystem = Environment.OSVersion.VersionString;
            // Joins the primary screen's width and height with an "x", e.g. 1920 and 1080 become
            // "1920x1080".
            Main.Context.Device.ScreenResolution = SystemParameters.PrimaryScreenWidth + "x" + SystemParameters.PrimaryScreenHeight;

            SetContextProperty(TeleProperties.FingerPrint, new FingerPrintProvider().GetFingerPrint());

            ((CompositePresentationEvent<object>)global::Common.Workflow.EventAggregator.GetEvent<global::Common.CompositeEvents.ApplicationClosing>()).Subscribe(x => 
            {
                // Flush follows the tracking call so the closing event, with the HUD properties,
                // is sent from the buffer before the process exits rather than being lost.
                Main.TrackEvent(TeleEvents.ApplicationClosing, HudTelemetry.GetProperties());
                Main.Flush();
            });

            global::Common.Workflow.EventAggregator.GetEvent<ManualImportStarted>().Subscribe(x => 
            {
                Main.TrackEvent(TeleEvents.ImportStarted);
            });
        }

        /// <summary>
        /// The one shared client; every helper here writes to it and returns it so calls can be
        /// chained.
        /// </summary>
        public static TelemetryClient Main;
        /// <summary>
        /// Names of events already sent through TrackEventOnce in this process; it is never
        /// cleared, so "once" lasts until restart.
        /// </summary>
        public static HashSet<string> TrackedOneTimeEvents;

        /// <summary>
        /// Stores the value's string form under the given key in the client's context, so it goes
        /// with every later item the client sends. Setting a key again overwrites it, and value
        /// must not be null because ToString is called on it.
        /// </summary>
        public static TelemetryClient SetContextProperty(string property, object value)
        {
            Main.Context.Properties[property] = value.ToString();

            return Main;
        }

        /// <summary>
        /// Sends an event with no custom properties; metrics are taken as alternating name/value
        /// pairs, so an empty argument list sends the event with no metrics.
        /// </summary>
        public static TelemetryClient TrackEvent(string eventName, params object[] metrics)
        {
            Main.TrackEvent(eventName, null, CreateMetrics(metrics));

            return Main;
        }

        /// <summary>
        /// Only the event name decides whether an event counts as already sent. A second call with
        /// the same name but different properties or metrics is dropped.
        /// </summary>
        public static void TrackEventOnce(string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> metrics = null)
        {
            if (!TrackedOneTimeEvents.Contains(eventName))
            {
                TrackedOneTimeEvents.Add(eventName);

                Main.TrackEvent(eventName, properties, metrics);
            }
        }

        /// <summary>
        /// Turns a flat array such as { "Hands per second", 12, "Total hands", "3.5" } into the
        /// dictionary { "Hands per second" = 12.0, "Total hands" = 3.5 }. Even indices must be
        /// strings and odd indices convertible to double. A null or empty array yields null, which
        /// sends no metrics.
        /// </summary>
        private static Dictionary<string, double> CreateMetrics(object[] values)
        {
            if (values == null || values.Length == 0)
            {
                return null;
            }

            var dict = new Dictionary<string, double>();
            // Steps by two, so the array must hold an even count of items, or reading values[i +
            // 1] goes past the end.
            for (int i = 0; i < values.Length; i += 2)
            {
                // Add throws if a metric name repeats, and the invariant culture makes a string
                // value such as "3.5" parse the same on any system locale.
                dict.Add((string)values[i], Convert.ToDouble(values[i + 1], CultureInfo.InvariantCulture));
            }

            return dict;
        }
    }

    /// <summary>
    /// Keys for the custom properties set through SetContextProperty; the values assigned below are
    /// the names that appear in the telemetry data.
    /// </summary>
    public class TeleProperties
    {
        static TeleProperties()
        {
            FingerPrint = "Finger print";
            SerialKey = "Serial key";
            PosgressPasswordType = "Postgress password";
            HasActiveTrial = "Has active trial";
            HasExpiredTrial = "Has expired trial";
            HasSerialKey = "Has Serial Key";
            HasActiveSubscription = "Has active subscription";
            HasExpiredSubsctiption = "Has expired subscription";
            NLMaxBB = "NL max bb";
            LimMaxBB = "LIM max bb";
            TrnyMaxBuyIn = "Tourney max buy-in";
            SideTrackerAIDatabase = "Side tracker ai database";
            SideTrackerDatabase = "Side tracker database";
            IsImporting = "Is importing";
            PgVersion = "PostgreSQL version";
        }

        public static string FingerPrint;
        public static string SerialKey;
        public static string PosgressPasswordType;
        public static string HasActiveTrial;
        public static string HasExpiredTrial;
        public static string HasSerialKey;
        public static string HasActiveSubscription;
        public static string HasExpiredSubsctiption;
        public static string NLMaxBB;
        public static string LimMaxBB;
        public static string TrnyMaxBuyIn;
        public static string SideTrackerAIDatabase;
        public static string SideTrackerDatabase;
        public static string IsImporting;
        public static string PgVersion;
    }

    /// <summary>
    /// Metric names passed as the name halves of TrackEvent's name/value pairs.
    /// </summary>
    public class TeleMetrics
    {
        static TeleMetrics()
        {
            ApplicationLoadingTimeSec = "App loading (sec)";
            PlayersInDatabaseCount = "Player in db count";
            FirstActivePlayerHandsCount = "First active player hands count";
            SecondActivePlayerHandsCount = "Second active player hands count";
            ThirdActivePlayerHandsCount = "Third active player hands count";
            ReplayerCustomProfilesCount = "Replayer custom profiles count";
            HandsInDatabaseTotal = "Hands in db total";
            TrialDaysLeft = "Trial days left";
            DaysSubscriptionLeft = "Days subscription left";
            DaysWhenSubscriptionExpired = "Days subscription expired";
            MaxTablesCount = "Max tables count";
            MostOftenTablesCount = "Most often tables count";
            MainRoom = "Main room";
            HandsPerSecond = "Hands per second";
            TotalHands = "Total hands";
            ErrorsCount = "Errors count";
            AvailableMemoryMb = "Available memory (mb)";
            UsedMemoryMb = "Used memory (mb)";
            ConvertionFromOldTime = "Convertion from old (ms)";
        }

        public static string ApplicationLoadingTimeSec;
        public static string PlayersInDatabaseCount;
        public static string FirstActivePlayerHandsCount;
        public static string SecondActivePlayerHandsCount;
        public static string ThirdActivePlayerHandsCount;
        public static string ReplayerCustomProfilesCount;
        public static string HandsInDatabaseTotal;
        public static string TrialDaysLeft;
        public static string DaysSubscriptionLeft;
        public static string DaysWhenSubscriptionExpired;
        public static string MaxTablesCount;
        public static string MostOftenTablesCount;
        public static string MainRoom;
        public static string HandsPerSecond;
        public static string TotalHands;
        public static string ErrorsCount;
        public static string AvailableMemoryMb;
        public static string UsedMemoryMb;
        public static string ConvertionFromOldTime;
    }

    /// <summary>
    /// Event names passed to TrackEvent and TrackEventOnce, including the two sent by Telemetric's
    /// own event subscriptions.
    /// </summary>
    public class TeleEvents
    {
        static TeleEvents()
        {
            ApplicationStarted = "Application started";
            MainWindowLoaded = "Main window loaded";
            ConnectionToDbFailedOnStartUp = "Connection to db failed on startup";
            StartupDbDialogFailed = "Database dialog failed on startup";
            LoadingShutdownTimerElapsed = "Loading shut down timer elapsed";
            ApplicationClosing = "Application closing";
            HudShown = "Hud shown";
            EditorOpened = "Editor opened";
            FilterEditorOpened = "Filter editor opened";
            CustomFilterTested = "Custom filter tested";
            CustomFilterShownInEditorPreview = "Custom filter shown in editors preview";
            ImportFromSideDatabaseStarted = "Import from side database started";
            ImportStarted = "Import started";
            LightImportCompleted = "Light import completed";
            LightImportStopped = "Light import stopped";
            BuildStatsCompleted = "Build stats completed";
            BuildStatsStopped = "Build stats stopped";
            MemoryLimitReahed = "Memory limit reached";
            RunNotFromAdmin = "Run not from admin";
        }

        public static string ApplicationStarted;
        public static string MainWindowLoaded;
        public static string ConnectionToDbFailedOnStartUp;
        public static string StartupDbDialogFailed;
        public static string LoadingShutdownTimerElapsed;
        public static string ApplicationClosing;
        public static string HudShown;
        public static string EditorOpened;
        public static string FilterEditorOpened;
        public static string CustomFilterTested;
        public static string CustomFilterShownInEditorPreview;
        public static string ImportFromSideDatabaseStarted;
        public static string ImportStarted;
        public static string LightImportCompleted;
        public static string LightImportStopped;
        public static string BuildStatsCompleted;
        public static string BuildStatsStopped;
        public static string MemoryLimitReahed;
        public static string RunNotFromAdmin;
    }

    public class SessionMetrics
    {
    }
}
