/*
 * Lets the user pick a folder, shows a progress window and saves the given hands there on a worker
 * thread, then reports how many were saved. The id overload loads the hands before handing them to
 * the Hand overload. Closing the progress window cancels the shared token source held in cts,
 * whose token reaches the save service. Export logs and rethrows failures, while the dialog path
 * swallows them after closing the window.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Properties;

namespace ZenreVex.Database
{
    public class ExportHandsHelper
    {
        /// <summary>
        /// Shared by ExportWithDialog and Wnd_Closed and replaced on each dialog export, so a
        /// window close cancels only the latest export.
        /// </summary>
        CancellationTokenSource cts;

        public async Task ExportWithDialog(IEnumerable<int> handsIds, bool groupByFolders = true)
        {
            Hand[] hands = handsIds.ToHandsFromDatabase().ToArray();

            await ExportWithDialog(hands, groupByFolders);
        }

        public async Task ExportWithDialog(IEnumerable<Hand> hands, bool groupByFolders = true)
        {
            string dir = Workflow.Get<IFileDialogs>().ChooseDirectory();

            // A null directory ends the call without showing a window or exporting.
            if (dir != null)
            {
                var wnd = WindowPositionHelper.SetOpenInCenterMouse(new ExportProgressWindow());

                try
                {

                    wnd.Show();

                    cts = new CancellationTokenSource();

                    // Subscribed once the token source exists, so a user closing the window
                    // mid-export cancels the save.
                    wnd.Closed += Wnd_Closed;

                    int count = await ExportAsync(hands, dir, cts.Token, groupByFolders);

                    cts?.Dispose();

                    // Unsubscribed before the closing call below, which would otherwise run Cancel
                    // on the source just disposed.
                    wnd.Closed -= Wnd_Closed;

                    wnd.Close();

                    Workflow.Get<IMessageDialogService>().ShowOkDialog(string.Format("{0} {1}!", count, Properties.Poker.HandsExported));
                }
                catch (Exception)
                {
                    wnd.Closed -= Wnd_Closed;

                    wnd.Close();
                }
            }
        }

        void Wnd_Closed(object sender, EventArgs e)
        {
            cts?.Cancel();
        }

        public async Task<int> ExportAsync(IEnumerable<Hand> hands, string dir, CancellationToken cancellationToken, bool groupByFolders = true)
        {
            // Runs the synchronous Export on a thread-pool thread; its exceptions resurface at
            // this await.
            return await Task<int>.Factory.StartNew(() => Export(hands, dir, cancellationToken, groupByFolders));
        }

        //Result - exported hands count
        public int Export(IEnumerable<Hand> hands, string directory, CancellationToken cancellationToken, bool groupByFolder = true)
        {
            try
            {
                DirectoryHelper.CreateIfNotExists(directory);

                return Workflow.Get<HandsSaveService>().SaveHands(hands, directory, cancellationToken, groupByFolder);
            }
            catch (Exception ex)
            {
                // Logged at Warning level, then rethrown with its original stack trace.
                LogSessions.Main.LogExceptionUnique("in ExportHandsHelper.Export", ex, null, Level.Warning);
                throw;
            }
        }
    }
}
