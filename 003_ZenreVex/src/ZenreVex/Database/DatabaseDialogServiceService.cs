/*
 * Shows the modal database selection window and turns its outcome into a result. ShowDialog builds
 * a view model from its arguments, places the window, and wires the view model's success and
 * cancel events to set the window's dialog result and close it. It then blocks until the window
 * closes and returns the view model's DialogResult only on success, else null.
 */
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Model;
using ZenreVex.PopupHudEditor;

namespace ZenreVex.Database
{
    public class DatabaseDialogServiceService : IDatabaseDialogService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DatabaseDialogResult ShowDialog(ServerConnection initialServerConnection, DatabaseTypes allowedDatabaseTypes, string initialDatabase, bool isStartupDialog, bool allowCreateDatabse, IDatabaseFilter iDatabaseFilter = null)
        {
            // The constructor takes these arguments in a different order than this method's
            // parameters.
            var viewModel = new DatabaseDialogViewModel(initialServerConnection, initialDatabase, allowedDatabaseTypes, allowCreateDatabse, isStartupDialog, iDatabaseFilter);
            var wnd = new DatabaseDialogWindow
            {
                DataContext = viewModel
            };

            // The startup dialog is centered; otherwise it opens near the mouse, fitted to that
            // monitor.
            if (isStartupDialog)
            {
                wnd.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }
            else
            {
                WindowPositionHelper.SetToOpenNearMouseToFitMonitor(wnd, 0, 0);
            }

            // Each handler sets the result before closing, so GetDialogResult can read it after
            // ShowDialog returns.
            viewModel.DialogSuccess += () =>
            {
                DialogService.SetDialogResult(wnd, true);
                wnd.Close();
            };
            viewModel.DialogCanceled += () =>
            {
                DialogService.SetDialogResult(wnd, false);
                wnd.Close();
            };
            wnd.ShowDialog();
            var result = DialogService.GetDialogResult(wnd);

            // A false or unset result, such as closing the window directly, yields null just like
            // cancel.
            if (result.HasValue && result.Value)
            {
                return viewModel.DialogResult;
            }
            return null;
        }
    }
}
