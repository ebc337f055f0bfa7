/*
 * View model for the mass clone dialog window. It wraps a content view model built from the
 * selected filter ids. On OK it validates that content and builds the result, then checks each
 * clone's target path length and name clash against the filter repository, and may ask through a
 * second dialog before raising DialogSuccess. The host must subscribe to DialogSuccess and
 * DialogCanceled before OK or Cancel runs, since both commands invoke the stored delegates
 * directly and a null delegate throws.
 */
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common;

namespace ZenreVex.PopupHudEditor
{
    public class MassCloneDialogWindowViewModel : ObservableObject, IDialogViewModel<MassCloneDialogResult>
    {
        /// <summary>
        /// Filter ids chosen for cloning; they are resolved to Filter objects with GetFilter only
        /// when OK runs, so the checks see the filters' state at that moment.
        /// </summary>
        private readonly List<int> _filtersToClone;
        private MassCloneDialogViewModel content;
        private Action dialogSuccessTrigger;
        private Action dialogCanceledTrigger;

        public MassCloneDialogWindowViewModel(List<int> filtersToClone, MassCloneDialogResult initialDialogResult)
        {
            _filtersToClone = filtersToClone;
            Content = new MassCloneDialogViewModel(filtersToClone, initialDialogResult);
        }

        public ICommand OkCommand
        {
            // Each read creates a new RelayCommand. CanOkCommand returns true, so OK is always
            // enabled and all validation happens inside OnOkCommand.
            get { return new RelayCommand(OnOkCommand, CanOkCommand); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(OnCancelCommand); }
        }

        public MassCloneDialogViewModel Content
        {
            get { return content; }
            set
            {
                content = value;
                RaisePropertyChanged("Content");
            }
        }

        private void OnCancelCommand()
        {
            dialogCanceledTrigger();
        }

        private bool CanOkCommand()
        {
            return true;
        }

        private void OnOkCommand()
        {
            // A content error is shown and the method returns before DialogResult is assigned and
            // before any success is raised.
            if (Content.Error != null)
            {
                Workflow.Get<IMessageDialogService>().ShowOkDialog(Content.Error);
                return;
            }
            
            // DialogResult is assigned before the path and name checks, so it stays set even when
            // a later check returns early without raising success.
            DialogResult = Content.GetModel();

            Repository<Filter> repository = Workflow.Get<Repository<Filter>>();
            List<Filter> filtersToRewrite = new List<Filter>();

            var filtersWithTooLongName = new List<string>();
            foreach (Filter filterToClone in _filtersToClone.Select(x => x.GetFilter()).NotNull())
            {
                string newFilterName = DialogResult.GetNewFilterName(filterToClone.Name);
                string path = $"{filterToClone.PathDirectory}\\{filterToClone.GetFileName(newFilterName)}";
                // Paths of 248 characters or more are collected rather than rejected at once, so
                // one message lists every such path; a 250-character path is reported, a
                // 247-character one is not.
                if(path.Length >= 248)
                    filtersWithTooLongName.Add(path);

                // A repository filter already carrying the new name is gathered so the user can
                // choose whether to overwrite it.
                var existingFilterWithSameName = repository.GetByName(newFilterName);
                if (existingFilterWithSameName != null)
                    filtersToRewrite.Add(existingFilterWithSameName);
            }

            if (filtersWithTooLongName.Count > 0)
            {
                Workflow.Get<IMessageDialogService>().ShowOkDialog($"{Properties.PopupHudEditor.MassCloneFilesTooLong}\n{filtersWithTooLongName.AggregateToStr("\n")}");
                return;
            }

            if (filtersToRewrite.Count > 0)
            {
                var test = new OverwriteFiltersDialgoViewModel(filtersToRewrite);
                // Opens the overwrite dialog modally with its own view model as DataContext; a
                // null result returns without raising DialogSuccess.
                OverwriteFiltersDialogResult res = new DialogService().ShowDialog
                    <OverwriteFiltersDialogResult>(test, new OverwriteFiltersDialogView { DataContext = test }
                        .WithMargin(20, 20, 20, 20)
                        .WithMaxHeight(700), null);
                if (res == null)
                    return;

                // Only the Overwrite flag is carried over; choosing JustClone leaves it false.
                DialogResult.OverwriteExistingFiltersWithSameName = res.Overwrite;
            }

            dialogSuccessTrigger();
        }

        /// <summary>
        /// Subscribers are combined in a compare-exchange loop: read the current delegate, build
        /// the combined one, and store it only if the field is unchanged, otherwise retry, so
        /// concurrent adds are not lost.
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
                } while (backup != System.Threading.Interlocked.CompareExchange(ref dialogSuccessTrigger, original, backup));
            }
            remove
            {
                Action backup;
                Action original;
                do
                {
                    backup = dialogSuccessTrigger;
                    original = (Action)Delegate.Remove(backup, value);
                } while (backup != System.Threading.Interlocked.CompareExchange(ref dialogSuccessTrigger, original, backup));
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
                } while (backup != System.Threading.Interlocked.CompareExchange(ref dialogCanceledTrigger, original, backup));
            }
            remove
            {
                Action backup;
                Action original;
                do
                {
                    backup = dialogCanceledTrigger;
                    original = (Action)Delegate.Remove(backup, value);
                } while (backup != System.Threading.Interlocked.CompareExchange(ref dialogCanceledTrigger, original, backup));
            }
        }

        /// <summary>
        /// After a successful OK this holds the content's model, with
        /// OverwriteExistingFiltersWithSameName set when a clash was answered.
        /// </summary>
        public MassCloneDialogResult DialogResult { get; set; }
    }
}
