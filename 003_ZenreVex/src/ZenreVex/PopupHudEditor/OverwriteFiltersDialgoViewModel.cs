/*
 * View model for the dialog that lists filters whose names clash with planned clones. JustClone
 * and Overwrite each store a result with one flag set and raise DialogSuccess; Cancel raises
 * DialogCanceled and leaves DialogResult unset. Handlers must be attached before a command runs,
 * because the triggers are invoked without a null check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Common;
using ZenreVex.Model;
using ZenreVex.Properties;

namespace ZenreVex.PopupHudEditor
{
    public class OverwriteFiltersDialgoViewModel : ObservableObject, IDialogViewModel<OverwriteFiltersDialogResult>
    {
        private ObservableCollection<string> filterNames;
        private Action dialogSuccessTrigger;
        private Action dialogCanceledTrigger;
        private OverwriteFiltersDialogResult dialogResult;

        public OverwriteFiltersDialgoViewModel(List<Filter> filtersToOverwrite)
        {
            // Only the names are kept for display, in the given order and with any duplicates.
            FilterNames = filtersToOverwrite.Select(x => x.Name).ToObservableCollection();
        }

        public ObservableCollection<string> FilterNames
        {
            get { return filterNames; }
            set
            {
                filterNames = value;
                RaisePropertyChanged("FilterNames");
            }
        }

        public ICommand JustCloneCommand
        {
            get { return new RelayCommand(OnJustCloneCommand); }
        }

        public ICommand OverwriteCommand
        {
            get { return new RelayCommand(OnOverwriteCommand); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(OnCancelCommand); }
        }

        private void OnCancelCommand()
        {
            // No result is stored, so DialogResult keeps whatever value it had, null if no other
            // command ran.
            dialogCanceledTrigger();
        }

        private void OnJustCloneCommand()
        {
            // JustCopy is set and Overwrite stays false; the mass clone dialog reads only
            // Overwrite.
            DialogResult = new OverwriteFiltersDialogResult
            {
                JustCopy = true
            };

            dialogSuccessTrigger();
        }

        private void OnOverwriteCommand()
        {
            // Overwrite is set, which the mass clone dialog copies into its result.
            DialogResult = new OverwriteFiltersDialogResult
            {
                Overwrite = true
            };

            dialogSuccessTrigger();
        }

        /// <summary>
        /// Uses the same compare-exchange retry loop as DialogCanceled, so a subscription made
        /// during a concurrent change is retried rather than dropped.
        /// </summary>
        public event Action DialogSuccess
        {
            add
            {
                Action backup;
                Action original;
                do
                {
                    backup = dialogSuccessTrigger;
                    original = (Action)Delegate.Combine(backup, value);
                } while (backup != Interlocked.CompareExchange(ref dialogSuccessTrigger, original, backup));
            }
            remove
            {
                Action backup;
                Action original;
                do
                {
                    backup = dialogSuccessTrigger;
                    original = (Action)Delegate.Remove(backup, value);
                } while (backup != Interlocked.CompareExchange(ref dialogSuccessTrigger, original, backup));
            }
        }

        public event Action DialogCanceled
        {
            add
            {
                Action backup;
                Action original;
                do
                {
                    backup = dialogCanceledTrigger;
                    original = (Action)Delegate.Combine(backup, value);
                } while (backup != Interlocked.CompareExchange(ref dialogCanceledTrigger, original, backup));
            }
            remove
            {
                Action backup;
                Action original;
                do
                {
                    backup = dialogCanceledTrigger;
                    original = (Action)Delegate.Remove(backup, value);
                } while (backup != Interlocked.CompareExchange(ref dialogCanceledTrigger, original, backup));
            }
        }

        /// <summary>
        /// Null until JustClone or Overwrite runs.
        /// </summary>
        public OverwriteFiltersDialogResult DialogResult
        {
            get { return dialogResult; }
            set { dialogResult = value; }
        }
    }
}
