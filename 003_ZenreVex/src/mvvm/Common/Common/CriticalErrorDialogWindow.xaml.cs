/*
 * Backs a critical error dialog: the view model holds an error title and stack trace, and its copy
 * command puts the trace on the clipboard and sets IsCopied, raising a change notice the view can
 * bind to.
 */
using Common;
using ObteTia;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.Common
{
    public class CriticalErrorDialogViewModel : ObservableObject
    {
        public string ErrorTitle { get; set; }
        public string StackTrace { get; set; }
        /// <summary>
        /// Each read of this property builds a new RelayCommand.
        /// </summary>
        public ICommand CopyCommand { get { return new RelayCommand(Copy); } }

        public bool IsCopied { get { return _isCopied; } set { _isCopied = value; RaisePropertyChanged(nameof(IsCopied)); } }

        private bool _isCopied = false;

        private void Copy()
        {
            Clipboard.SetText(StackTrace);
            IsCopied = true;
        }
    }

    /// <summary>
    /// Interaction logic for CriticalErrorDialogWindow.xaml
    /// </summary>
    public partial class CriticalErrorDialogWindow : MaterialWindow
    {
    }
}
