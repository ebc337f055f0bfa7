/*
 * Holds fixed SmartInspect sessions, one per program area, plus three caches of per-table and
 * per-player sessions, all on the shared SiAuto.Si instance. Enable sets the connections, turns
 * logging on, applies the current ConfigLogging and subscribes to later changes. Each config
 * change re-applies the HUD, auto-import and database flags to the fixed sessions and to every
 * cached one. The GetSession overloads and GetTableSession create a session on first request under
 * m_lock and return the cached one afterwards. RemoveSession drops entries from the caches.
 */
using System;
using System.Collections.Generic;
using Common;
using System.Windows;
using ZenreVex.Telemetry;
using ZenreVex.Poker;
using Microsoft.Practices.Prism.Events;
using Common.CompositeEvents;
using Gurock.SmartInspect;
using System.Diagnostics;
using System.Threading;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using ClientServerCommon;
using System.Windows.Media.Effects;
using ZenreVex.Config;



namespace ZenreVex.Common
{
    public class LogSessions
    {
        #region Logging sessions

        public static SessionAdvanced Main;
        public static SessionAdvanced Network;
        public static SessionAdvanced Import;
        public static SessionAdvanced AutoImport;
        public static SessionAdvanced Database;
        public static SessionAdvanced UserActions;
        public static SessionAdvanced Hud;
        public static SessionAdvanced Config;
        public static SessionAdvanced Replayer;
        public static SessionAdvanced RangeResearch;
        public static SessionAdvanced Notes;
        public static SessionAdvanced Editor;
        public static SessionAdvanced FilterEditor;
        public static SessionAdvanced SideSoftwareMessages;

        /// <summary>
        /// Cache keyed by table name; a null name is stored under a fixed placeholder key.
        /// </summary>
        static Dictionary<String, SessionAdvanced> tables = new Dictionary<string, SessionAdvanced>();
        /// <summary>
        /// Cache keyed by window handle, filled only by GetTableSession.
        /// </summary>
        static Dictionary<IntPtr, SessionAdvanced> tablesBeingPlayed = new Dictionary<IntPtr, SessionAdvanced>();
        /// <summary>
        /// Cache keyed by a player and table pair, filled by the two-argument GetSession.
        /// </summary>
        static Dictionary<TablePlayerInfo, SessionAdvanced> hudSessions = new Dictionary<TablePlayerInfo, SessionAdvanced>();
        /// <summary>
        /// Guards the three caches in GetSession, GetTableSession and RemoveSession.
        /// </summary>
        static object m_lock = new object();

        /// <summary>
        /// Runs before any static member is first used, so the named sessions exist even before
        /// Enable is called; SideSoftwareMessages logs under the name Messages.
        /// </summary>
        static LogSessions()
        {
            Main = new SessionAdvanced(SiAuto.Si, "Main", Telemetric.Main);
            Network = new SessionAdvanced(SiAuto.Si, "Network", Telemetric.Main);

            Import = new SessionAdvanced(SiAuto.Si, "Import", Telemetric.Main);
            AutoImport = new SessionAdvanced(SiAuto.Si, "AutoImport", Telemetric.Main);
            Database = new SessionAdvanced(SiAuto.Si, "Database", Telemetric.Main);

            UserActions = new SessionAdvanced(SiAuto.Si, "UserActions", Telemetric.Main);
            Hud = new SessionAdvanced(SiAuto.Si, "Hud", Telemetric.Main);
            Config = new SessionAdvanced(SiAuto.Si, "Config", Telemetric.Main);
            Replayer = new SessionAdvanced(SiAuto.Si, "Replayer", Telemetric.Main);

            RangeResearch = new SessionAdvanced(SiAuto.Si, "RangeResearch", Telemetric.Main);
            Notes = new SessionAdvanced(SiAuto.Si, "Notes", Telemetric.Main);
            Editor = new SessionAdvanced(SiAuto.Si, "Editor", Telemetric.Main);
            FilterEditor = new SessionAdvanced(SiAuto.Si, "FilterEditor", Telemetric.Main);
            SideSoftwareMessages = new SessionAdvanced(SiAuto.Si, "Messages", Telemetric.Main);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Enable()
        {
            SiAuto.Si.AppName = "CalsaLia";

            // Relative to the process working directory, not the executable's folder, so the
            // location depends on how the program is launched.
            string logDirectory = Environment.CurrentDirectory + "\\logs";
            DirectoryHelper.CreateIfNotExists(logDirectory);
            string logFilePath = logDirectory + "\\logs.sil";
            // Sends entries both to a named pipe and to logs.sil, with a size cap and weekly
            // rotation given as SmartInspect options.
            SiAuto.Si.Connections = $@"pipe(), file(filename=""{logFilePath}"", maxsize=""1000MB"", rotate=weekly)";
            SiAuto.Si.Enabled = true;

            // Comes after Enabled is set, since SmartInspect sends nothing while disabled.
            SiAuto.Main.ClearAll();

            // Applies the current config once before subscribing, so sessions match it even if no
            // change event ever fires.
            OnConfigLoggingChanged(ConfigLogging.I);
            Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigLogging>>().Subscribe(OnConfigLoggingChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnConfigLoggingChanged(ConfigLogging configLogging)
        {
            // The flags below are read from ConfigLogging.I, not from the argument, which is only
            // serialized into the log.
            Main.LogString("ConfigLogging", JsonHelper.Serialize(configLogging));

            Hud.Active = ConfigLogging.I.EnableHudLogging;
            // Cached per-table and per-player sessions follow the HUD flag, just as new ones
            // created in the getters do.
            tables.Values.ForEach(x => x.Active = ConfigLogging.I.EnableHudLogging);
            tablesBeingPlayed.Values.ForEach(x => x.Active = ConfigLogging.I.EnableHudLogging);
            hudSessions.Values.ForEach(x => x.Active = ConfigLogging.I.EnableHudLogging);
            AutoImport.Active = ConfigLogging.I.EnableAutoImportLogging;
            Database.Active = ConfigLogging.I.EnableDatabaseLogging;
        }

        /// <summary>
        /// Records system info, the file version of CalsaLia.exe resolved from the working
        /// directory, the thread cultures, and the default and configured languages.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnStart()
        {
            #region System environment
            Main.LogSystem();
            Main.LogString("Version", FileVersionInfo.GetVersionInfo("CalsaLia.exe").FileVersion);
            Main.LogObject("CurrentCulture", Thread.CurrentThread.CurrentCulture.ToString());
            Main.LogObject("CurrentUICulture", Thread.CurrentThread.CurrentUICulture.ToString());
            Main.LogString("Default language", LanguageHelper.GetDefaultLanguage().ToString());
            Main.LogString("Current Language", ConfigLanguage.I.Language.ToString());
            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SessionAdvanced GetSession(NicknameRoom player, string tableName)
        {
            SessionAdvanced logSession;
            // Default struct equality compares both fields, so a fresh key equal to a stored one
            // finds the cached session.
            TablePlayerInfo tableInfo = new TablePlayerInfo {player = player, table = tableName};
            lock (m_lock)
            {
            if (hudSessions.TryGetValue(tableInfo, out logSession))
                return logSession;

            // The session name joins nickname and table with a comma, e.g. nick and Table 1 give
            // nick,Table 1.
            logSession = new SessionAdvanced(SiAuto.Si, player.Nickname + "," + tableName, Telemetric.Main)
            {
                Active = ConfigLogging.I.EnableHudLogging
            };
            hudSessions.Add(tableInfo, logSession);

            return logSession;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        public static SessionAdvanced GetTableSession(IntPtr tableHwnd)
		{
            object lockTaken = m_lock;
            bool lockAcquired = false;

            SessionAdvanced logSession;
            try
            {
                // Same as a lock statement: lockAcquired becomes true only once Enter succeeds, so
                // finally exits only a monitor that was entered.
                Monitor.Enter(lockTaken, ref lockAcquired);

                if (tablesBeingPlayed.TryGetValue(tableHwnd, out logSession)) return logSession;

                // Named by the handle's decimal value, e.g. 0x1A2B gives 6699, and passed null
                // instead of Telemetric.Main.
                logSession = new SessionAdvanced(SiAuto.Si, tableHwnd.ToString(), null)
                {
                    Active = ConfigLogging.I.EnableHudLogging
                };
                tablesBeingPlayed.Add(tableHwnd, logSession);

                return logSession;
            }
            finally
            {
                if (lockAcquired) Monitor.Exit(lockTaken);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SessionAdvanced GetSession(string tableName)
        {
            object lockTaken = m_lock;
            bool lockAcquired = false;

            SessionAdvanced logSession;
            try
            {
                Monitor.Enter(lockTaken, ref lockAcquired);

                // Dictionary keys cannot be null, so every null name maps to one shared
                // placeholder session.
                tableName = tableName ?? "Null TableNameMask";
                if (tables.TryGetValue(tableName, out logSession))
                    return logSession;

                logSession = new SessionAdvanced(SiAuto.Si, tableName, Telemetric.Main)
                {
                    Active = ConfigLogging.I.EnableHudLogging
                };
                tables.Add(tableName, logSession);

                return logSession;
            }
            finally
            {
                if (lockAcquired) Monitor.Exit(lockTaken);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveSession(Session ses)
        {
            object lockTaken = m_lock;
            bool lockAcquired = false;

            try
            {
                Monitor.Enter(lockTaken, ref lockAcquired);

                // The cast throws if ses is not a SessionAdvanced; tables is tried first and a
                // successful removal returns at once, otherwise hudSessions is tried, and
                // tablesBeingPlayed is not searched.
                if (tables.RemoveFirstValue((SessionAdvanced)ses))
                    return;
                hudSessions.RemoveFirstValue((SessionAdvanced)ses);
            }
            finally
            {
                if (lockAcquired) Monitor.Exit(lockTaken);
            }
        }

        /// <summary>
        /// Key for hudSessions; being a struct, it gets value equality over player and table
        /// without overriding Equals.
        /// </summary>
        private struct TablePlayerInfo
        {
            public NicknameRoom player;
            public string table;
        }
		
        #endregion
    }
}
