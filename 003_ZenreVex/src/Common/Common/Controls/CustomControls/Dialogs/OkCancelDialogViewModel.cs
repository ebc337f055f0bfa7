/*
 * Wraps any dialog content and exposes OK and Cancel commands for a view to bind. OK is enabled
 * only when the content agrees: content implementing IOkCancelDialogContent must return true from
 * OkCanExecute, and content implementing IDataErrorInfo must report a null Error. Every read of
 * either command property creates a new RelayCommand.
 */
using System.Windows.Input;
using System.Runtime.CompilerServices;
using Common;
using System.ComponentModel;

namespace ZenreVex.Common
{
    public class OkCancelDialogViewModel : ObservableObject
    {
        private object _Content;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OkCancelDialogViewModel(object content)
        {
            Content = content;
        }

        public object Content
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Content;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Content = value;
                // The notification lets a view re-read the content after it is replaced.
                RaisePropertyChanged("Content");
            }
        }

        public ICommand OkCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new RelayCommand(OnOk, CanOk);
            }
        }

        public ICommand CancelCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new RelayCommand(OnCancel);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCancel()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanOk()
        {
            // The two checks run in order and the first veto wins. Content that implements neither
            // interface, including null content, always allows OK.
            if (Content is IOkCancelDialogContent && !Content.Cast<IOkCancelDialogContent>().OkCanExecute())
            {
                return false;
            }
            if (Content is IDataErrorInfo && Content.Cast<IDataErrorInfo>().Error != null)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOk()
        {
        }
    }
}
