/*
 * Maintains a list of selected filter group view models that can be extended by a command and kept
 * in step with saves and deletions of groups elsewhere. The add command puts one batch of
 * additions into one undo transaction and skips groups already listed. Subscriptions on the shared
 * event aggregator replace the model of an item whose Id matches a saved group, and remove every
 * item matching a deleted group's Id.
 */
namespace ZenreVex.FilterEditor
{
    using System;
    using System.Collections;
    using System.Linq;
    using Common;
    using ZenreVex.Common.UndoRedo.Zenmenia;
    using Model;

    public class SelectedFilterGroupsViewModel : ListViewModel<FilterGroup, FilterGroupViewModel>
    {
        private readonly UndoRedoManager undoRedoManager;

        public SelectedFilterGroupsViewModel(System.Collections.Generic.List<FilterGroup> model, UndoRedoManager undoRedoManager = null, Func<FilterGroup, FilterGroupViewModel> createViewModelContructor = null) : base(model, undoRedoManager, createViewModelContructor)
        {
            this.undoRedoManager = undoRedoManager;
            this.AddItemsCommand = new global::Common.RelayCommand<IList>(a =>
            {
                // Makes the whole batch a single undo step, so one undo reverts every group added
                // by this call.
                using (new UndoTransaction(this.undoRedoManager, ""))
                {
                    foreach (var f in a)
                    {
                        // Each element is cast, so a list holding anything other than
                        // FilterGroupViewModel throws here.
                        if (!this.Items.Contains((FilterGroupViewModel)f))
                        {
                            this.AddItem((FilterGroupViewModel)f);
                        }
                    }
                }
            }, 
                a =>
            {
                if (a == null)
                {
                    return false;
                }

                // Enabled only when at least one passed group is not yet listed.
                foreach (var f in a)
                {
                    if (!this.Items.Contains((FilterGroupViewModel) f))
                    {
                        return true;
                    }
                }
                return false;
            });

            global::Common.Workflow.EventAggregator.GetEvent<MultiEntitySaved<FilterGroup>>().Subscribe(a =>
            {
                var filterViewModel = this.Items.FirstOrDefault(y => y.Model.Id == a.Id);
                filterViewModel?.SetModel(a);
            });
            
            global::Common.Workflow.EventAggregator.GetEvent<MultiEntityDeleted<FilterGroup>>().Subscribe(a =>
            {
                // ToList copies the matches first, so Items is not changed while it is being
                // enumerated.
                this.Items.Where(y => y.Model.Id == a.Id).ToList().ForEach(this.RemoveItem);
            });
        }

        public global::Common.RelayCommand<IList> AddItemsCommand { get; set; }
    }
}
