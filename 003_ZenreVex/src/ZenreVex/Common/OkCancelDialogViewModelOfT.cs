/*
 * Wraps a content view model in an OK/Cancel dialog. OK, when enabled, pulls the model out of the
 * content view model into DialogResult and then raises DialogSuccess. Cancel only raises
 * DialogCanceled and leaves DialogResult untouched. Subscribers to DialogSuccess can therefore
 * read DialogResult as soon as they are notified.
 */
using System;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Common
{
    public class OkCancelDialogViewModel<T> : ObservableObject, IDialogViewModel<T>
    {
        /// <summary>
        /// When null, OK is always enabled; otherwise CanOk calls this delegate each time the
        /// command asks whether it can run.
        /// </summary>
        private readonly Func<bool> _okCanExecute;

        private ViewModelBase<T> _ContentViewModel;

        private T _DialogResult;

        public ViewModelBase<T> ContentViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ContentViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ContentViewModel = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OkCancelDialogViewModel(ViewModelBase<T> contentViewModel, Func<bool> okCanExecute = null)
        {
            _okCanExecute = okCanExecute;
            ContentViewModel = contentViewModel;
        }

        public ICommand OkCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A new command is built on every get, so each binding that reads this property
                // receives its own instance.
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
        private bool CanOk()
        {
            return _okCanExecute?.Invoke() ?? true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOk()
        {
            // The result is stored before the event fires so handlers see the fresh value; a null
            // ContentViewModel throws here.
            DialogResult = ContentViewModel.GetModel();
            DialogSuccess?.Invoke();
        }

        public event Action DialogSuccess;

        public event Action DialogCanceled;

        public T DialogResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _DialogResult;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _DialogResult = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCancel()
        {
            DialogCanceled?.Invoke();
        }
    }
}
