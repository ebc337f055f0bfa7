/*
 * Coordinates a one-time shutdown of the application. ShutDown uses the shared IsShuttingDown flag
 * to ignore repeat calls. It then passes ShutDownRequest to DispatcherHelper, which closes every
 * window and shows a ShutDownWindow if the PsdCache changed after auto-import. Next it runs
 * ShutDownExecute, on a pool task when called from the main thread. That step publishes
 * ApplicationClosing, stops the bundled server if it is active, then disposes the GCNotifier and
 * shuts the application down through the dispatcher.
 */
#region

using System;
using System.Threading.Tasks;
using System.Windows;
using Common;
using Common.CompositeEvents;
using ZenreVex.Database;
using Microsoft.Practices.Prism.Events;

#endregion

namespace ZenreVex.Common
{
    public class ApplicationHelper
    {
        /// <summary>
        /// The first ShutDown call sets this flag, and ShutDown checks it to return early on any
        /// later call, so the sequence runs once.
        /// </summary>
        public static bool IsShuttingDown;
        public static bool IsUnhandledExceptionCatched;

        public static void ShutDown()
        {
            LogSessions.Main.EnterMethod("ApplicationHelper.ShutDown");

            if (IsShuttingDown)
            {
                LogSessions.Main.LogWarning("Trying to shutdown when IsShuttingDown == true");
                // The early return still calls LeaveMethod so every EnterMethod log entry keeps
                // its matching leave entry.
                LogSessions.Main.LeaveMethod("ApplicationHelper.ShutDown");
                return;
            }

            IsShuttingDown = true;

            LogSessions.Main.LogMessage($"Shutting down. IsMainThread = {DispatcherHelper.IsMainThread()}");

            DispatcherHelper.InvokeIfNotSTA(ShutDownRequest, System.Windows.Threading.DispatcherPriority.Normal);

            // When called from the main thread, the execute step moves to a pool task, so the UI
            // thread is not held while the bundled server stops.
            if (DispatcherHelper.IsMainThread())
            {
                Task.Factory.StartNew(ShutDownExecute);
            }
            else
            {
                ShutDownExecute();
            }

            LogSessions.Main.LeaveMethod("ApplicationHelper.ShutDown");
        }

        private static void ShutDownExecute()
        {
            LogSessions.Main.EnterMethod("ApplicationHelper.ShutDownExecute");

            IEventAggregator eventAggregator = Workflow.EventAggregator;
            // Subscribers hear about the closing before the server stops; with no aggregator set,
            // the publish is skipped.
            eventAggregator?.GetEvent<ApplicationClosing>().Publish(null);

            if (PgBundledServerHelper.IsServerActive(ConfigDbServer.I.DataDirectory, LogSessions.Database))
            {
                LogSessions.Database.LogMessage("Stopping bundled server");
                PgBundledServerHelper.StopServer(ConfigDbServer.I.DataDirectory, LogSessions.Database);
                LogSessions.Database.LogMessage("BundledServerStopped");
            }

            DispatcherHelper.InvokeIfNotSTA(() =>
                                            {
                                                Workflow.Get<GCNotifier>()?.Dispose();
                                                Application.Current.Shutdown();
                                            },
                                            System.Windows.Threading.DispatcherPriority.Normal);

            LogSessions.Main.LeaveMethod("ApplicationHelper.ShutDownExecute");
        }

        private static void ShutDownRequest()
        {
            CloseAllWindows();

            // The ?? false fallback treats a missing PsdCache as unchanged, so no ShutDownWindow
            // appears in that case.
            if (Workflow.IsInitialized<PsdCache>() && (Workflow.Get<PsdCache>()?.HasChangedAfterAutoImport() ?? false))
            {
                ShutDownWindow shutDownWindow = new ShutDownWindow();
                shutDownWindow.Show();
            }
        }

        public static void CloseAllWindows()

        {
            // Walks backwards because a closed window leaves Application.Current.Windows; with
            // three windows, indexes 2, 1, 0 stay valid as the count shrinks, and a window that
            // throws on Close does not stop the rest.
            for (int i = Application.Current.Windows.Count - 1; i >= 0; i--)
            {
                try
                {
                    Application.Current.Windows[i]?.Close();
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }
    }
}
