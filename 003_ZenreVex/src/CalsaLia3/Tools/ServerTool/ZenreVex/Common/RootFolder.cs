/*
 * Serves as the root of a folder tree: it keeps the multi-selection (a list plus an anchor item),
 * builds the undo/redo, cut, create-folder and delete commands, and wraps tree edits in undo
 * transactions. InitCommands must run after UndoRedoManager is assigned, because it binds that
 * manager's methods directly. Mouse selection arrives through OnSelectionInitiated, which chooses
 * between toggling, range selection and a fresh single selection. Select and Unselect keep the
 * list and each item's IsSelected flag in step, and Observer is told about newly created folders.
 */
using Common;
using ZenreVex.Common.SearchDialog;
using ZenreVex.Common.UndoRedo.Zenmenia;
using KellermanSoftware.CompareNetObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ZenreVex.Common
{
    public partial class RootFolder : FolderTreeItem, IParentWindowClosingObserver, ISelectionScope, IUndoRedoScope
    {
        private object selectedItem;
        private SearchBoxViewModel searchBox;
        private ICommand cutSelectionCommand;
        private RelayCommand<FolderTreeItem> createFolderCommand;
        private ICommand deleteSelectionCommand;
        private ICommand undoCommand;
        private ICommand redoCommand;
        /// <summary>
        /// Items currently marked selected; Select, Unselect and ClearSelection keep this list
        /// matching each item's IsSelected flag.
        /// </summary>
        private readonly List<ITreeItem> selection = new List<ITreeItem>();
        /// <summary>
        /// Item of the last plain click; shift-clicks select the range between it and the clicked
        /// item.
        /// </summary>
        private ITreeItem selectionAnchor;

        [CompareIgnore]
        public UndoRedoManager UndoRedoManager { get; set; }

        [CompareIgnore]
        public ITreeObserver Observer { get; set; }

        public event Action<object> SelectedItemChanged = _ => { };

        [CompareIgnore]
        public FolderTreeItem SelectedFolder => (SelectedItem as FolderTreeItem) ?? SelectedItem.Cast<ITreeItem>()?.ParentFolder;

        [CompareIgnore]
        public object SelectedItem
        {
            get => this.selectedItem;
            set
            {
                // Compares by reference, so the event fires only on a real change, while
                // PropertyChanged is raised on every set.
                bool changed = this.selectedItem != value;
                this.selectedItem = value;
                if (changed) this.SelectedItemChanged(value);
                this.RaisePropertyChanged("SelectedItem");
            }
        }

        public SearchBoxViewModel SearchBox
        {
            get => this.searchBox;
            set
            {
                this.searchBox = value;
                this.RaisePropertyChanged("SearchBox");
            }
        }

        public override string GetFullPath()
        {
            // Root path plus folder name, joined with no separator added here.
            return Config.Directories.Root + this.FolderName;
        }

        public override string GetPartialPath()
        {
            // For the root, the partial path is the same as the full path.
            return GetFullPath();
        }

        public ICommand CutSelectionCommand
        {
            get => this.cutSelectionCommand;
            set
            {
                this.cutSelectionCommand = value;
            }
        }

        public RelayCommand<FolderTreeItem> CreateFolderCommand
        {
            get => this.createFolderCommand;
            set
            {
                this.createFolderCommand = value;
            }
        }

        public ICommand DeleteSelectionCommand
        {
            get => this.deleteSelectionCommand;
            set
            {
                this.deleteSelectionCommand = value;
            }
        }

        public ICommand UndoCommand
        {
            get => this.undoCommand;
            set
            {
                this.undoCommand = value;
            }
        }

        public ICommand RedoCommand
        {
            get => this.redoCommand;
            set
            {
                this.redoCommand = value;
            }
        }

        public void InitCommands()
        {
            // Undo and Redo are bound as method groups on UndoRedoManager, so it must already be
            // set.
            this.UndoCommand = new RelayCommand(this.UndoRedoManager.Undo, () => this.CanUndo());
            this.RedoCommand = new RelayCommand(this.UndoRedoManager.Redo, () => this.CanRedo());
            this.CutSelectionCommand = new RelayCommand(() => this.CutSelectionExecute(), () => this.CanCutSelection());
             
            // Create and delete have no can-execute check, so they stay enabled.
            this.CreateFolderCommand = new RelayCommand<FolderTreeItem>(this.CreateFolderExecute);
            this.DeleteSelectionCommand = new RelayCommand(this.DeleteSelectionExecute);
        }

        public virtual void DeleteSelectionExecute()
        {
            using (new UndoTransaction(this.UndoRedoManager, "DeleteSelectionExecute"))
            {
                // ToList takes a snapshot first, so removing items from the tree cannot disturb
                // the enumeration. The single transaction lets one undo restore every deleted
                // item.
                this.GetAllVisibileSelection().ToList().ForEach(x =>
                {
                    x.OnDeleted();
                    x.ParentFolder.RemoveItem(x, true);
                });
            }
        }

        private void CreateFolderExecute(FolderTreeItem parent)
        {
            UndoTransaction undoTransaction;
            FolderTreeItem newFolder;

            undoTransaction = new UndoTransaction(this.UndoRedoManager, "CreateFolderExecute");

            try
            {
                // The explicit argument wins, then the selected folder, then the root itself.
                parent = parent ?? this.SelectedFolder ?? this;

                // The name is made unique only among the parent's child folders.
                newFolder = new FolderTreeItem(UniqueNameHelper.CreateNewName("new folder", parent.GetChildFolders().Select(x => x.FolderName).ToList()), parent, this.UndoRedoManager, this.Observer);
                parent.AddItem(newFolder, true);
                this.Observer.OnFolderCreated(newFolder);

                // The parent is expanded so the new folder is visible, then the folder opens for
                // renaming.
                parent.IsExpanded = true;

                newFolder.IsInEditMode = true;
            }
            finally
            {
                // The transaction is disposed even if creating the folder throws.
                if (undoTransaction != null)
                    undoTransaction.Dispose();
            }
        }

        private bool CanCutSelection()
        {
            // While searching, only items visible in the search results count as the selection.
            var selection = (this.SearchBox.IsSearching ? this.GetAllVisibleSelectionInSearchMode() : this.GetAllVisibileSelection()).ToList();
            return FolderTreeItem.CanMoveItems(selection);
        }

        private void CutSelectionExecute()
        {
            var visibleSelection = (this.SearchBox.IsSearching ? this.GetAllVisibleSelectionInSearchMode() : this.GetAllVisibileSelection()).ToList();
            // Cut only stores the list in Buffer; nothing in the tree moves here.
            Buffer.SetData<List<ITreeItem>>(visibleSelection);
        }

        public override object GetDragData()
        {
            // The root supplies no drag data.
            return null;
        }

        public void OnSelectionInitiated(SelectionInitiatedArgs e)
        {
            ITreeItem source = e.Source.Cast<ITreeItem>();

            //выборочное дополнение выделения (ctrl)
            if (e.IsControlPressed)
            {
                // Ctrl toggles one item and leaves the anchor where it was.
                if (source.IsSelected) this.Unselect(source);
                else this.Select(source);
                return;
            }

            //групповое дополнение выделения (shift)
            if (e.IsShiftPressed && this.selectionAnchor != null)
            {
                bool itemsEndFound = false, itemsStartFound = false;

                // Walks visible items in sorted order and selects from whichever end comes first
                // to the other end. Example: with items A B C D, anchor B and a click on D, A is
                // skipped, then B, C and D are selected. The earlier selection is not cleared. If
                // source equals the anchor, only that item is selected. If one end is never found,
                // selection runs to the last item.
                foreach (var item in this.GetAllVisibleChildrenSorted())
                {
                    //маркер начала/окончания новой группы выделенных элементов (протяжка при зажатой клике)
                    if (item == this.selectionAnchor) itemsEndFound = true;
                    if (item == source) itemsStartFound = true;

                    //добавляем в выделеное
                    if (itemsEndFound | itemsStartFound) this.Select(item);

                    //если все торцы областей выделения нашли - выходим
                    if (itemsEndFound & itemsStartFound) return;
                }
                return;
            }

            //группа уже выбрана - выходим
            if (e.IsRightButtonPressed && source.IsSelected) return;

            this.ClearSelection();

            //запоминаем 1й элемент группы
            this.selectionAnchor = source;

            //прописываем выделение
            this.Select(source);
        }

        public void Select(ITreeItem item)
        {
            // Duplicates are skipped, and SelectedItem follows the most recently selected item.
            this.selection.AddIfNotContains(item);
            item.IsSelected = true;
            this.SelectedItem = item;
        }

        public void Unselect(ITreeItem item)
        {
            this.selection.RemoveIfExists(item);
            // SelectedItem is left unchanged, even when it is the item being unselected.
            item.IsSelected = false;
        }

        public void ClearSelection()
        {
            // The anchor and SelectedItem are kept.
            this.selection.ForEach(x => x.IsSelected = false);
            this.selection.Clear();
        }

        public virtual void OnParentWindowClosing() { }

        /// <summary>
        /// These checks only report whether the manager has operations to undo or redo.
        /// </summary>
        private bool CanUndo() => this.UndoRedoManager.HasUndoOperations;
        private bool CanRedo() => this.UndoRedoManager.HasRedoOperations;
    }
}
