/*
 * Wraps a List<TModel> as an ObservableCollection of per-item view models and adds selection,
 * adding, inserting and removing of items, copy and paste through Buffer, and optional undo and
 * redo. SetModel has to run first, because it builds Items and creates every command. InsertItem
 * and RemoveItem each push their inverse onto UndoRedoManager when one is set. Paste and
 * remove-selection wrap their steps in an UndoTransaction. IsItemsEmpty follows Items through the
 * CollectionChanged handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Linq;
using Common;
using Common.ObjectCopier;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.Common
{
    public partial class ListViewModel<TModel, TViewModel> : ViewModelBase<List<TModel>> 
        where TModel : new()
        where TViewModel : ViewModelBase<TModel>
    {
        /// <summary>
        /// When this is null, SupportsUndoRedo is false: inserts and removals push no undo
        /// operations, and the undo and redo commands stay disabled.
        /// </summary>
        public UndoRedoManager UndoRedoManager { get; set; }
        #region Delegates & events


        public delegate void OnSelectedItemChanged(TViewModel item);

        public event OnSelectedItemChanged SelectedItemChanged;

        public event Action<TViewModel> ItemAdded;

        #endregion

        #region Public properties

        public bool AllowDragDropItems { get; set; }

        public ObservableCollection<TViewModel> Items
        {
            get => items;
            // Moves the CollectionChanged subscription from the old collection to the new one, so
            // only the current collection updates IsItemsEmpty; a null collection counts as empty.
            set
            {
                if (items != null)
                {
                    items.CollectionChanged -= OnItemsCollectionChanged;
                }

                items = value;

                if (value != null)
                {
                    items.CollectionChanged += OnItemsCollectionChanged;
                }

                IsItemsEmpty = value == null || value.Count == 0;
                RaisePropertyChanged("Items");
            }
        }

        public IList SelectedItems
        {
            get => selectedItems;
            set
            {
                selectedItems = value;
                RaisePropertyChanged("SelectedItems");
            }
        }

        public TViewModel SelectedItem
        {
            get => selectedItem;
            set
            {
                // Compared before the field changes. The old item is deselected and the new one
                // selected even when both are the same, while SelectedItemChanged fires only when
                // the reference differs.
                var selectedChanged = selectedItem != value;

                if (selectedItem is ISelectable)
                {
                    selectedItem.Cast<ISelectable>().IsSelected = false;
                }

                selectedItem = value;

                if (value is ISelectable)
                {
                    value.Cast<ISelectable>().IsSelected = true;
                }

                if (selectedChanged)
                {
                    SelectedItemChanged(value);
                }

                RaisePropertyChanged("SelectedItem");
            }
        }

        public bool IsItemsEmpty
        {
            get => isItemsEmpty;
            set
            {
                isItemsEmpty = value;
                RaisePropertyChanged("IsItemsEmpty");
            }
        }

        public bool AllowCopy
        {
            get => allowCopy;
            set
            {
                allowCopy = value;
                RaisePropertyChanged("AllowCopy");
            }
        }

        #endregion

        #region Commands

        public RelayCommand<TViewModel> RemoveItemCommand { get; set; }
        public ICommand RemoveSelectionCommand { get; set; }
        public ICommand AddNewItemCommand { get; set; }
        public ICommand CopyCommand { get; set; }
        public RelayCommand<TViewModel> PasteCommand { get; set; }
        public ICommand UndoCommand { get; set; }
        public ICommand RedoCommand { get; set; }


        #endregion

        #region Public methods

        public override void SetModel(List<TModel> model)
        {
            // The commands are created here, so they stay null until SetModel has been called
            // once.
            Items = model.ToObservableCollection(CreateViewModelInstance);
            InitializeCommands();
        }

        public override List<TModel> GetModel(List<TModel> model)
        {
            // The argument is ignored; a new list is built from each item's GetModel in the
            // current display order.
            return Items.Select(x => x.GetModel()).ToList();
        }

        public bool SupportsUndoRedo => UndoRedoManager != null;
        public bool CanUserCreateItems;

        #endregion

        #region Private methods

        private void InitializeCommands()
        {
            RemoveSelectionCommand = new RelayCommand(() =>
            {
                using (new UndoTransaction(UndoRedoManager, "RemoveSelectionExecute"))
                {
                    // ToList takes a snapshot, so the loop does not walk the live selection while
                    // items are removed. All removals share one transaction.
                    SelectedItems.Cast<TViewModel>().ToList().ForEach((x) => RemoveItem(x));
                }
            }, () => SelectedItems != null && SelectedItems.Count > 0);

            RemoveItemCommand = new RelayCommand<TViewModel>((itemtoRemove) =>
            {
                RemoveItem(itemtoRemove);
            });

            AddNewItemCommand = new RelayCommand(OnAddNewItemExecute, () => CanUserCreateItems);

            CopyCommand = new RelayCommand(() =>
            {
                if (SelectedItems == null || SelectedItems.Count <= 0)
                {
                    return;
                }

                var copier = ObjectCopierHelper.GetCopier(typeof(TModel));

                if (copier == null)
                {
                    throw new InvalidOperationException($"Can't get copier for type \"{typeof(TModel)}\"");
                }

                // Model clones are buffered rather than the view models, so later edits to the
                // listed items do not change what will be pasted.
                Buffer.SetData(SelectedItems.Cast<TViewModel>().Select((x) => copier.Clone(x.GetModel())).ToList());
            }, () => AllowCopy && (SelectedItem != null || (SelectedItems != null && SelectedItems.Count > 0)));

            PasteCommand = new RelayCommand<TViewModel>(PasteExecute, x => Buffer.HasData<List<TModel>>() && CanUserCreateItems);

            UndoCommand = new RelayCommand(() => UndoRedoManager.Undo(), () => SupportsUndoRedo && UndoRedoManager.HasUndoOperations);
            RedoCommand = new RelayCommand(() => UndoRedoManager.Redo(), () => SupportsUndoRedo && UndoRedoManager.HasRedoOperations);
        }

        public virtual void PasteExecute(TViewModel source)
        {
            var copier = ObjectCopierHelper.GetCopier(typeof(TModel));

            if (copier == null)
            {
                throw new InvalidOperationException($"Can't get copier for type \"{typeof(TModel)}\"");
            }

            // Select is lazy, so the clones are made inside the loop below. Each paste clones
            // again, which lets the same buffer be pasted many times as independent items.
            var copiedItems = Buffer.GetData<List<TModel>>().Select(copier.Clone);

            // Pasted items go right after source. For example, with 3 items and source at index 1,
            // the first clone goes to 2 and the next to 3. With a null source, index starts at
            // Count - 1, so the items are appended. A source not in Items gives -1, so pasting
            // starts at index 0.
            int index = source != null ? Items.IndexOf(source) : Items.Count - 1;

            using(new UndoTransaction(UndoRedoManager, "PasteExecute"))
            {
                foreach (var item in copiedItems)
                {
                    index++;
                    InsertItem(CreateViewModelInstance(item), index);
                }
            }
        }

        public virtual void OnAddNewItemExecute()
        {
            var model = CreateNewItemModel();
            AddItem(CreateViewModelInstance(model));
        }

        public virtual TModel CreateNewItemModel()
        {
            return new TModel();
        }

        public void AddItem(TViewModel item)
        {
            InsertItem(item, Items.Count);
        }

        /// <summary>
        /// An index at or past Count appends the item. The new item becomes SelectedItem before
        /// ItemAdded is raised.
        /// </summary>
        public virtual void InsertItem(TViewModel item, int index = 0)
        {
            if (SupportsUndoRedo)
            {
                // Records the inverse before inserting, so undoing removes this exact item.
                UndoRedoManager.Push(new UndoRedoOperation<TViewModel>(RemoveItem), item, "");
            }

            if (Items.Count > index)
            {
                Items.Insert(index, item);
            }
            else
            {
                Items.Add(item);
            }

            SelectedItem = item;
            ItemAdded(item);
        }

        public virtual void RemoveItem(TViewModel itemToRemove)
        {
            // An item not in Items is ignored, and nothing is pushed to undo.
            var index = Items.IndexOf(itemToRemove);

            if (index >= 0)
            {
                if (SupportsUndoRedo)
                {
                    // The index captured here is what lets undo put the item back at its old
                    // position.
                    UndoRedoManager.Push(new UndoRedoOperation<TViewModel>(x => InsertItem(x, index)), itemToRemove, "");
                }

                Items.Remove(itemToRemove);

                // Keeps the selection at the same position. For example, removing index 2 from 3
                // items leaves Count 2 equal to index, so Items[1] is selected. If the list
                // becomes empty, SelectedItem is left unchanged.
                if (Items.Count > index)
                {
                    SelectedItem = Items[index];
                }
                else if (Items.Count == index && Items.Count > 0)
                {
                    SelectedItem = Items[index-1];
                }
            }
        }

        public virtual TViewModel CreateViewModelInstance(TModel model)
        {
            // Uses createViewModelFunc when it is set. Otherwise it calls a public instance
            // constructor of TViewModel that takes the model; OptionalParamBinding also accepts
            // constructors with further optional parameters.
            return createViewModelFunc != null ? createViewModelFunc(model) : (TViewModel)Activator.CreateInstance(typeof(TViewModel), System.Reflection.BindingFlags.OptionalParamBinding | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.CreateInstance, null, new object[] { model }, null);
        }

        #endregion

        #region Event handlers

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            IsItemsEmpty = Items.Count == 0;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// When this is set, it replaces the reflection path in CreateViewModelInstance for
        /// building item view models.
        /// </summary>
        private readonly Func<TModel, TViewModel> createViewModelFunc;
        private ObservableCollection<TViewModel> items;
        private IList selectedItems;
        private TViewModel selectedItem;
        private bool isItemsEmpty;
        private bool allowCopy;

        #endregion
    }
}
