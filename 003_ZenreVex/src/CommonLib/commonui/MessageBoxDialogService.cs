using System.Windows;

namespace Common
{
    /// <summary>
    /// IMessageDialogService over the WPF message box, owned by the active window when there is one.
    /// </summary>
    public class MessageBoxDialogService : IMessageDialogService
    {
        public void ShowOkDialog(string message)
        {
            Show(message, MessageBoxButton.OK);
        }

        public MessageBoxResult ShowYesNoCancelDialog(string message, bool withCancel = true)
        {
            return Show(message, withCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo);
        }

        private static MessageBoxResult Show(string message, MessageBoxButton buttons)
        {
            Window owner = GetActiveWindow();
            string caption = owner?.Title ?? string.Empty;
            return owner != null
                ? MessageBox.Show(owner, message, caption, buttons)
                : MessageBox.Show(message, caption, buttons);
        }

        /// <summary>The application's active window, else its main window: the owner of the dialogs it shows.</summary>
        internal static Window GetActiveWindow()
        {
            Application application = Application.Current;
            if (application == null)
                return null;
            foreach (Window window in application.Windows)
            {
                if (window.IsActive)
                    return window;
            }
            return application.MainWindow;
        }
    }
}
