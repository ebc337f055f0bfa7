/*
 * Represents one folder node in an undoable tree of items. It keeps its children, a parent link,
 * and its selection, expansion, edit and search-hit state, and raises change notifications for the
 * UI. Each insert, remove, move and rename pushes its inverse onto the shared UndoRedoManager, and
 * UndoTransaction groups the steps of a multi-step action. Moves, renames made in edit mode, and
 * deletions are reported to the ITreeObserver. The enumeration helpers walk the tree recursively
 * to gather selections, the visible sorted order and search hits, and paste reads an item list
 * from Buffer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Common;
using ZenreVex.Common.SearchDialog;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.Common
{
    public partial class FolderTreeItem : ObservableObject, ITreeItem, ISelectable, IHasParent, IExpandable, ISearchableItemsProvider, ISearchableFolder, IDataErrorInfo
    {
        /// <summary>
        /// FolderName and MoveItem push onto this manager without a null check, so they need it
        /// set. InsertItem and RemoveItem skip recording when it is null.
        /// </summary>
        [CompareIgnore]
        public readonly UndoRedoManager UndoRedoManager;

        /// <summary>
        /// Holds both subfolders and plain items. GetChildFolders and GetChildrenExceptFolders
        /// split them by type.
        /// </summary>
        private ObservableCollection<ITreeItem> mChildren;
        public ObservableCollection<ITreeItem> Children
        {
            get { return mChildren; }
            set { mChildren = value; }
        }

        /// <summary>
        /// Null for the root folder. GetFullPath and IsFolderWithSeameNameExists handle that case.
        /// </summary>
        private FolderTreeItem mParent;
        public FolderTreeItem ParentFolder
        {
            get { return mParent; }
            set { mParent = value; }
        }

        /// <summary>
        /// Dereferenced without a check by a rename in edit mode, by MoveItem when notifying, and
        /// by OnDeleted.
        /// </summary>
        private ITreeObserver mObserver;
        [CompareIgnore]
        public ITreeObserver Observer
        {
            get { return mObserver; }
            set { mObserver = value; }
        }

        private bool mIsSelected;

        [CompareIgnore]
        public bool IsSelected
        {
            get { return mIsSelected; }
            set
            {
                mIsSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public void Select(bool toSelect = true)
        {
            IsSelected = toSelect;
        }

        private bool mIsInEditMode;
        [CompareIgnore]
        public bool IsInEditMode
        {
            get { return mIsInEditMode; }
            set
            {
                mIsInEditMode = value;
                RaisePropertyChanged("IsInEditMode");
            }
        }

        private string mFolderName;
        public string FolderName
        {
            get { return mFolderName; }
            // A name that clashes, ignoring case, with a sibling folder, or that fails
            // DirectoryHelper.VerifyFolderName, is dropped silently and the old name stays. For
            // example, with a sibling "docs", setting "DOCS" does nothing.
            set
            {
                if (IsFolderWithSeameNameExists(value))
                    return;

                if (!DirectoryHelper.VerifyFolderName(value))
                    return;

                var oldValue = mFolderName;
                // False on the first assignment, when the old value is null. The initial naming is
                // therefore neither undoable nor reported.
                var isChanged = mFolderName != null && value != null && value != mFolderName;
                mFolderName = value;

                // Only a rename made while editing reaches the observer, and it receives the
                // previous name.
                if (isChanged && IsInEditMode)
                    Observer.OnFolderRenamed(this, oldValue);

                // Renaming "Docs" to "Notes" records an operation that sets "Docs" back through
                // this same setter.
                if (isChanged && oldValue != null)
                    UndoRedoManager.Push(new UndoRedoOperation<FolderTreeItem>(x => { x.FolderName = oldValue; }), this,
                        "Rename Folder");

                RaisePropertyChanged("FolderName");
            }
        }

        private bool mIsExpanded;
        [CompareIgnore]
        public bool IsExpanded
        {
            get { return mIsExpanded; }
            set
            {
                mIsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// The setter casts, so anything other than null or a FolderTreeItem throws
        /// InvalidCastException.
        /// </summary>
        public object Parent
        {
            get { return ParentFolder; }
            set { ParentFolder = (FolderTreeItem) value; }
        }

        private bool mHasSearchHitedItems;
        public bool HasSearchHitedItems
        {
            get { return mHasSearchHitedItems; }
            set
            {
                mHasSearchHitedItems = value;
                RaisePropertyChanged("HasSearchHitedItems");
            }
        }

        private ICommand mPasteCommand;
        private ICommand mRenameCommand;

        public ICommand PasteCommand
        {
            get { return mPasteCommand; }
            set { mPasteCommand = value; }
        }

        public ICommand RenameCommand
        {
            get { return mRenameCommand; }
            set { mRenameCommand = value; }
        }

        /// <summary>
        /// Both commands stay null until this runs.
        /// </summary>
        private void Init()
        {
            PasteCommand = new RelayCommand(PasteExecute, PasteCanExecute);
            RenameCommand = new RelayCommand(RenameExecute);
        }

        private void PasteExecute()
        {
            // One transaction, so undoing a paste of several items restores all of them in a
            // single step.
            using (new UndoTransaction(UndoRedoManager, "FolderTreeItem.PasteExecute"))
            {
                List<ITreeItem> items = Buffer.GetData<List<ITreeItem>>();
                if (items == null)
                    return;
                if (items.Count == 0)
                    return;

                MoveItems(items);

                // Expands the folder so the pasted items are visible.
                IsExpanded = true;
            }
        }

        /// <summary>
        /// Paste is allowed only for a non-empty buffer taken from the same root tree, judged by
        /// its first item alone. It is refused if any item already sits here, is this folder, or is
        /// a folder containing this one, which would create a cycle. It is also refused if a folder
        /// item's name matches an existing child folder, ignoring case.
        /// </summary>
        private bool PasteCanExecute()
        {
            List<ITreeItem> items = Buffer.GetData<List<ITreeItem>>();
            if (items == null || items.Count == 0)
                return false;
            if (TreeHelper.GetRootFolder(this) != TreeHelper.GetRootFolder(items.First()))
                return false;
            if (items.Any(a =>
            {
                if (a.ParentFolder == this || a == this || (a is FolderTreeItem && a.Cast<FolderTreeItem>().Contains(this)))
                    return true;
                if (a is FolderTreeItem)
                    return
                        GetChildFolders().Any(
                            y => string.Equals(y.FolderName, a.Cast<FolderTreeItem>().FolderName,
                                StringComparison.OrdinalIgnoreCase));
                return false;
            }))
                return false;
            return true;
        }

        private void RenameExecute()
        {
            IsInEditMode = true;
        }

        /// <summary>
        /// Each item goes through MoveItem at the default index 0, so the list lands at the front
        /// in reverse order. For example, [A, B] ends up as B, A, followed by the old children.
        /// </summary>
        public void MoveItems(List<ITreeItem> items, bool toPushUndo = true, bool toNotifyObserver = true)
        {
            if (items == null || items.Count == 0)
                return;

            using (new UndoTransaction(UndoRedoManager, "MoveItems"))
            {
                foreach (ITreeItem item in items)
                    MoveItem(item, toPushUndo, toNotifyObserver);
            }
        }

        public void MoveItem(ITreeItem item, bool toPushUndo = true, bool toNotifyObserver = true, int insertionIndex = 0)
        {
            // The item must already have a parent. Its old index is taken before removal so the
            // undo can put it back in the same slot.
            var originFolder = item.ParentFolder;

            var insertionIndexBuf = originFolder.Children.IndexOf(item);

            // This single operation covers both the remove and the insert below, which is why
            // those two pass false. The undo call itself records and notifies.
            if (toPushUndo)
                UndoRedoManager.Push(new UndoRedoOperation<FolderTreeItem>(a => originFolder.MoveItem(item, true, true, insertionIndexBuf)),
                    this, "MoveBack to " + originFolder.FolderName);
            item.ParentFolder.RemoveItem(item, false);
            InsertItem(insertionIndex, item, false);

            if (toNotifyObserver)
                Observer.OnItemMoved(item, originFolder, this);
        }

        public virtual string GetPartialPath()
        {
            return FolderName;
        }

        /// <summary>
        /// Each level prefixes a backslash, and the root's null parent contributes an empty string.
        /// A root "Root" with child "A" gives "\Root\A".
        /// </summary>
        public virtual string GetFullPath()
        {
            return ParentFolder?.GetFullPath() + "\\" + FolderName;
        }

        /// <summary>
        /// Lazy, depth-first pre-order: each folder comes before its contents.
        /// </summary>
        public IEnumerable<ITreeItem> GetAllChildren()
        {
            foreach (var item in Children)
            {
                yield return item;

                if (item is FolderTreeItem)
                    foreach (var child in item.Cast<FolderTreeItem>().GetAllChildren())
                        yield return child;
            }
        }

        /// <summary>
        /// A collapsed folder yields nothing, so selections hidden inside it are skipped. This
        /// folder's own selection is not included, but a selected subfolder is yielded by its
        /// parent.
        /// </summary>
        public IEnumerable<ITreeItem> GetAllVisibileSelection()
        {
            if (!IsExpanded)
                yield break;

            foreach (var item in Children.Where(x => x.IsSelected))
                yield return item;

            // subs
            foreach (FolderTreeItem folder in GetChildFolders())
            {
                foreach (var item in folder.GetAllVisibileSelection())
                    yield return item;
            }
        }

        /// <summary>
        /// Returns nothing unless this folder has search hits. It yields selected direct children
        /// that match the search, then selected child folders with hits, then the results of
        /// recursing into every child folder with hits.
        /// </summary>
        public IEnumerable<ITreeItem> GetAllVisibleSelectionInSearchMode()
        {
            if (!HasSearchHitedItems)
                yield break;

            foreach (var item in Children.OfType<ISearchableItem>().Where(x => x.HitsSearchCriteria).Cast<ITreeItem>().Where(x => x.IsSelected))
                yield return item;

            //subs
            foreach (FolderTreeItem folder in GetChildFolders().Where(x => x.IsSelected && x.HasSearchHitedItems))
                yield return folder;
            
            foreach (FolderTreeItem folder in Children.OfType<FolderTreeItem>().Where(x => x.HasSearchHitedItems))
            {
                foreach (var item in folder.GetAllVisibleSelectionInSearchMode())
                    yield return item;
            }
        }

        /// <summary>
        /// Sorted folders come first, each followed at once by its own visible contents when it is
        /// expanded, and then the sorted non-folder items. This folder's own IsExpanded is not
        /// checked.
        /// </summary>
        public IEnumerable<ITreeItem> GetAllVisibleChildrenSorted()
        {
            var sortedFolders = GetChildFolders().Cast<ITreeItem>().ToList();
            if (sortedFolders.Count > 0)
            {
                sortedFolders.Sort(new TreeItemsSortComparer());
                foreach (FolderTreeItem folder in sortedFolders)
                {
                    yield return folder;

                    if (!folder.IsExpanded)
                        continue;

                    foreach (var child in folder.GetAllVisibleChildrenSorted())
                        yield return child;
                }
            }

            var sortedrItems = GetChildrenExceptFolders().ToList();
            if (sortedrItems.Count <= 0)
                yield break;
            sortedrItems.Sort(new TreeItemsSortComparer());
            foreach (var child in sortedrItems)
                yield return child;
        }

        public IEnumerable<ITreeItem> GetChildrenExceptFolders()
        {
            return Children.Where(x => !(x is FolderTreeItem));
        }

        public void AddItem(ITreeItem item, bool toPushUndo = true)
        {
            // Appends at the end, so the undo removes the item from the last position.
            InsertItem(Children.Count, item, toPushUndo);
        }

        /// <summary>
        /// Sets the parent link but does not detach the item from its previous folder. Callers such
        /// as MoveItem and Receive remove it first.
        /// </summary>
        public void InsertItem(int index, ITreeItem item, bool toPushUndo = true)
        {
            if (UndoRedoManager != null && toPushUndo)
                UndoRedoManager.Push(new UndoRedoOperation<FolderTreeItem>(x => RemoveItem(item, true)), this, "FolderTreeItem.RemoveItem");

            item.ParentFolder = this;
            Children.Insert(index, item);
        }

        public void RemoveItemIfExists(ITreeItem item, bool toPushUndo)
        {
            if (Children.Contains(item))
                RemoveItem(item, toPushUndo);
        }

        /// <summary>
        /// Returns false and records nothing when the item is not a direct child. The undo
        /// reinserts the item at the same index. The removed item keeps its ParentFolder link.
        /// </summary>
        public bool RemoveItem(ITreeItem item, bool toPushUndo = true)
        {
            var index = Children.IndexOf(item);
            if (index < 0)
                return false;

            if (UndoRedoManager != null && toPushUndo)
                UndoRedoManager.Push(new UndoRedoOperation<FolderTreeItem>(x => this.InsertItem(index, item, true)), this,
                    "FolderTreeItem.AddItem");

            Children.Remove(item);
            return true;
        }

        public void UnselectAll()
        {
            GetAllChildren().ForEach(x => x.Select(false));
        }

        public IEnumerable<ITreeItem> GetAllSelectedChildren()
        {
            return GetAllChildren().Where(x => x.IsSelected);
        }

        public bool Contains(ITreeItem item, bool toIncludeSubFolders = true)
        {
            return Contains(x => x == item, toIncludeSubFolders);
        }

        /// <summary>
        /// Searches recursively unless toIncludeSubFolders is false. The recursive calls always
        /// include their own subfolders.
        /// </summary>
        public bool Contains(Func<ITreeItem, bool> predicate, bool toIncludeSubFolders = true)
        {
            return Children.Any(predicate) || (toIncludeSubFolders && GetChildFolders().Any(x => x.Contains(predicate)));
        }

        public ITreeItem GetTreeItem(Func<ITreeItem, bool> predicate)
        {
            return GetAllChildren().FirstOrDefault(predicate);
        }

        public IEnumerable<FolderTreeItem> GetChildFolders()
        {
            return Children.OfType<FolderTreeItem>();
        }

        /// <summary>
        /// A plain item only needs to not already be a direct child. A folder is also refused if it
        /// is this folder or an ancestor of it, or if its name matches a child folder, ignoring
        /// case.
        /// </summary>
        public bool CanReceive(ITreeItem item)
        {
            if (!(item is FolderTreeItem))
                return !Contains(item, false);
            else if (item == this || Contains(item, false) || item.Cast<FolderTreeItem>().Contains(this))
                return false;

            return GetChildFolders().All(
                x => !string.Equals(x.FolderName, item.Cast<FolderTreeItem>().FolderName, StringComparison.OrdinalIgnoreCase));
        }

        public void Receive(ITreeItem item)
        {
            // The removal from the old parent and the append here form one undo step.
            using (new UndoTransaction(UndoRedoManager, "ReceiveItem"))
            {
                item.ParentFolder.RemoveItem(item, true);
                AddItem(item, true);
            }
        }

        public bool CanReceive(List<ITreeItem> items)
        {
            // Every item must pass the single-item check, and no listed item may sit inside a
            // listed folder.
            return items.All(CanReceive) && CanMoveItems(items);
        }

        public void Receive(List<ITreeItem> items)
        {
            using (new UndoTransaction(UndoRedoManager, "ReceiveTreeItems"))
            {
                items.ForEach(Receive);
            }
        }

        /// <summary>
        /// Fails on an empty list, or when a listed folder contains, at any depth, another listed
        /// item. For example, folder A together with A's child B fails, because moving both would
        /// split the subtree.
        /// </summary>
        public static bool CanMoveItems(List<ITreeItem> items)
        {
            if (items.Count == 0)
                return false;

            foreach (FolderTreeItem folder in items.OfType<FolderTreeItem>())
            {
                foreach (ITreeItem item in items.NotEqual(folder))
                {
                    if (folder.Contains(item))
                        return false;
                }
            }

            return true;
        }

        public IEnumerable<ISearchableItem> GetSearchableItems()
        {
            return GetAllChildren().OfType<ISearchableItem>();
        }

        public IEnumerable<ISearchableFolder> GetChildSearhableFolders()
        {
            return Children.OfType<ISearchableFolder>();
        }

        public IEnumerable<ISearchableItem> GetChildSearchableItems()
        {
            return Children.OfType<ISearchableItem>();
        }

        public string Error
        {
            get { return string.Empty; }
        }

        private bool IsFolderWithSeameNameExists(string folderName)
        {
            // A root has no siblings, so any name is accepted. Comparison ignores case and skips
            // this folder itself.
            if (ParentFolder == null)
                return false;
            return ParentFolder.GetChildFolders().Any(y => y != this && string.Equals(y.FolderName, folderName, StringComparison.OrdinalIgnoreCase));
        }

        [CompareIgnore]
        public string this[string columnName]
        {
            // Validation message for data binding. Only FolderName is checked, and only for a
            // duplicate sibling name; Error is always empty.
            get
            {
                if (columnName == "FolderName" && ParentFolder != null && IsFolderWithSeameNameExists(FolderName))
                    return Properties.Common.FolderWithSameNameExists;

                return null;
            }
        }

        public virtual object GetDragData()
        {
            // Starts from the root, not this folder, so dragging any node carries the whole
            // visible selection of the tree.
            return TreeHelper.GetRootFolder(this).GetAllVisibileSelection().ToList();
        }

        public override string ToString()
        {
            return GetFullPath();
        }

        /// <summary>
        /// Compares full paths with case-sensitive equality and returns the first depth-first
        /// match, or null.
        /// </summary>
        public FolderTreeItem FindFolder(string folderFullPath)
        {
            if (GetFullPath() == folderFullPath)
                return this;

            foreach (FolderTreeItem child in GetChildFolders())
            {
                var foundFolder = child.FindFolder(folderFullPath);
                if (foundFolder != null)
                    return foundFolder;
            }
            return null;
        }

        public void OnDeleted()
        {
            // Copies the children to a list first, so the enumeration is unaffected if a child's
            // handler changes Children. Descendants are reported before this folder.
            Children.ToList().ForEach(x => x.OnDeleted());
            Observer.OnFolderDeleted(this);
        }

        /// <summary>
        /// Builds a deep copy bound to the given manager and observer. The children are added
        /// without recording undo, and a null parent throws ArgumentNullException.
        /// </summary>
        public ITreeItem Clone(UndoRedoManager undoRedoManager, FolderTreeItem parentFolder, ITreeObserver observer)
        {
            if (parentFolder == null)
                throw new ArgumentNullException("parentFolder");

            var clonedFolder = new FolderTreeItem(FolderName, parentFolder, undoRedoManager, observer );
            Children.ForEach(x => clonedFolder.AddItem(x.Clone(undoRedoManager, clonedFolder, observer), false));

            return clonedFolder;
        }
    }
}
