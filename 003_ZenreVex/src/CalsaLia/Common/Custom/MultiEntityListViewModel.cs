/*
 * A list view model for MultiEntity items that keeps its items in step with repository
 * notifications and records deletions for undo. The flags suppressAdd and suppressReplace are
 * raised around this view model's own add and save, so the notifications those actions cause are
 * ignored. OnDeleted and OnDeletedUndo each push an undo operation that calls the other, so undo
 * and redo alternate between moving the entity to the bin and restoring it.
 */
namespace ZenreVex.Common
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using global::Common;
    using ZenreVex.Common.UndoRedo.Zenmenia;

    public partial class MultiEntityListViewModel<T, TViewModel> : ListViewModel<T, TViewModel> where T : MultiEntity, new() where TViewModel : ViewModelBase<T>
    {
        private readonly UndoRedoManager undoRedoManager;
        private bool suppressAdd;
        private bool suppressReplace;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDataChangedReceived(T entity)
        {
            // An item is added only if none already has the same Id. For example, a notification
            // for Id 5 is ignored when Id 5 is already listed.
            if (!this.suppressAdd && !this.Items.Contains(x => x.Model.Id == entity.Id))
            {
                this.Items.Add(this.CreateViewModelInstance(entity));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAddNewItemExecute()
        {
            // While the flag is true, OnDataChangedReceived adds nothing, so the item added here
            // is not added a second time.
            this.suppressAdd = true;
            this.AddItem(this.CreateViewModelInstance(Workflow.Get<Factory<T>>().CreateObject("new name")));
            this.suppressAdd = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RemoveItem(TViewModel itemToRemove)
        {
            // The transaction groups the list removal with the delete operation pushed by
            // OnDeleted.
            using (new UndoTransaction(this.undoRedoManager, ""))
            {
                base.RemoveItem(itemToRemove);
                this.OnDeleted(itemToRemove.GetModel());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(TViewModel item)
        {
            // While the flag is true, OnDataReplaceReceived leaves the items alone, so the item
            // being saved is not swapped for its own saved copy.
            this.suppressReplace = true;
            item.GetModel().SaveEntity();
            this.suppressReplace = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDeleted(T item)
        {
            // The pushed operation ignores its parameter and uses the captured item and this
            // instance.
            UndoRedoManager.Push(new UndoRedoOperation<MultiEntityListViewModel<T, TViewModel>>(delegate(MultiEntityListViewModel<T, TViewModel> x)
            {
                this.OnDeletedUndo(item);
            }), this, "");
            Workflow.Get<Repository<T>>().DeleteToBin(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDeletedUndo(T item)
        {
            UndoRedoManager.Push(new UndoRedoOperation<MultiEntityListViewModel<T, TViewModel>>(delegate(MultiEntityListViewModel<T, TViewModel> x)
            {
                this.OnDeleted(item);
            }), this, "");
            Workflow.Get<Repository<T>>().RestoreFromBin(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDataReplaceReceived(T x)
        {
            if (!this.suppressReplace)
            {
                // Only the first item with a matching Id gets the new model. If no item matches,
                // nothing happens.
                this.Items.FirstOrDefault((TViewModel y) => y.Model.Id == x.Id)?.SetModel(x);
            }
        }
    }
}
