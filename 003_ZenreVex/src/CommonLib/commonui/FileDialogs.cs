using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;

namespace Common
{
    /// <summary>
    /// IFileDialogs over the WPF dialogs. Callers may ask from a worker thread: the dialog is shown on the UI thread.
    /// </summary>
    public class FileDialogs : IFileDialogs
    {
        public string ChooseDirectory()
        {
            return OnUiThread(() =>
            {
                var dialog = new OpenFolderDialog();
                return dialog.ShowDialog(MessageBoxDialogService.GetActiveWindow()) == true ? dialog.FolderName : null;
            });
        }

        public string[] ChooseFiles(bool multiselect, string filter = null)
        {
            return OnUiThread(() =>
            {
                var dialog = new OpenFileDialog { Multiselect = multiselect };
                if (!string.IsNullOrEmpty(filter))
                    dialog.Filter = filter;
                return dialog.ShowDialog(MessageBoxDialogService.GetActiveWindow()) == true ? dialog.FileNames : null;
            });
        }

        public string ChooseFileToSave(string initialPath, string defaultExt)
        {
            return OnUiThread(() =>
            {
                var dialog = new SaveFileDialog { DefaultExt = defaultExt, AddExtension = true };
                if (!string.IsNullOrEmpty(defaultExt))
                    dialog.Filter = $"*{defaultExt}|*{defaultExt}|All files (*.*)|*.*";
                if (!string.IsNullOrEmpty(initialPath))
                {
                    dialog.FileName = Path.GetFileName(initialPath);
                    string directory = Path.GetDirectoryName(initialPath);
                    if (!string.IsNullOrEmpty(directory) && Directory.Exists(directory))
                        dialog.InitialDirectory = directory;
                }
                return dialog.ShowDialog(MessageBoxDialogService.GetActiveWindow()) == true ? dialog.FileName : null;
            });
        }

        private static T OnUiThread<T>(Func<T> show)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                return show();
            return dispatcher.Invoke(show);
        }
    }
}
