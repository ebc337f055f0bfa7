/*
 * Keeps several MultiEntity folder trees mirrored. Trees join through Add, which also hooks their
 * Closed event so that a closed tree drops out of the list. When one tree reports a folder being
 * created, renamed or deleted, or an item being moved, the handlers replay that change on each
 * other registered tree. They find the matching spot by full folder path and match entities with
 * ==. Entity clones and creations are added to every tree, and entity removal strips every item
 * that holds the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;


namespace ZenreVex.Common
{
    public partial class TreesSyncManager<T> : ITreeObserver where T: MultiEntity
    {
        /// <summary>
        /// Each handler walks this list. The folder and move handlers pass the originating root to
        /// NotEqual when iterating it.
        /// </summary>
        public List<MultiEntityRootFolder<T>> Trees;
        public void Add(MultiEntityRootFolder<T> tree)
        {
            Trees.Add(tree);
            // Hooking Closed lets the tree unregister itself through OnTreeClosed when it closes.
            tree.Closed += OnTreeClosed;
        }

        public void OnTreeClosed(MultiEntityRootFolder<T> tree)
        {
            Trees.Remove(tree);
        }

        private void RemoveEntity(T entity)
        {
            foreach (MultiEntityRootFolder<T> tree in Trees)
            {
                // The matches are copied with ToList before removal, so RemoveItem runs only after
                // the search over the tree's children has finished.
                tree
                    .GetAllChildren()
                    .OfType<MultiEntityTreeItem<T>>()
                    .Where(x => x.Entity == entity)
                    .ToList()
                    .ForEach(x => x.ParentFolder.RemoveItem(x, true));
            }
        }

        private void OnEntityCloned(MultiEntityClonedEventArgs<T> e)
        {
            foreach (MultiEntityRootFolder<T> tree in Trees)
            {
                // The clone goes into the folder that holds the source entity in this tree. If the
                // source is absent there, the clone lands at the tree's root.
                FolderTreeItem destination =  tree
                                                  .GetAllChildren()
                                                  .OfType<MultiEntityTreeItem<T>>()
                                                  .FirstOrDefault(x => x.Entity == e.Source)
                                                  ?.ParentFolder ?? tree;

                destination.AddItem(new MultiEntityTreeItem<T>(e.Clon, destination, destination.UndoRedoManager), true);
            }
        }

        private void OnEntityCreated(T entity)
        {
            foreach (MultiEntityRootFolder<T> tree in Trees)
            {
                // Outside a create-entity operation the new item goes to the root. During one, it
                // goes to the folder whose full path equals the recorded target path, and falls
                // back to the root if no folder matches.
                FolderTreeItem destination = !MultiEntityRootFolder<T>.IsExecutingCreateEntity
                                                 ? tree
                                                 : tree.GetAllChildren()
                                                       .OfType<FolderTreeItem>()
                                                       .FirstOrDefault(x => x.GetFullPath() == MultiEntityRootFolder<T>.CreatingEntityTargetFolderPath) ?? tree;
                destination.AddItem(new MultiEntityTreeItem<T>(entity, destination, destination.UndoRedoManager), false);
            }
        }

        public void OnItemMoved(ITreeItem treeItem, FolderTreeItem origin, FolderTreeItem destination)
        {
            if (treeItem == null)
                throw new ArgumentNullException(nameof(treeItem));
            if (origin == null)
                throw new ArgumentNullException(nameof(origin));
            if (destination == null)
                throw new ArgumentNullException(nameof(destination));

            // The paths are read once from the source tree and then resolved separately in each
            // other tree, because each tree has its own item instances.
            RootFolder rootFolder   = TreeHelper.GetRootFolder(treeItem);
            string     originPath   = origin.GetFullPath();
            string     destintation = destination.GetFullPath();

            foreach (RootFolder tree in Trees.NotEqual(rootFolder))
            {
                if (treeItem is MultiEntityTreeItem<T> item)
                {
                    // The counterpart is looked up by the same entity inside the folder at the
                    // origin path. If that folder or item is missing, nothing moves in this tree.
                    MultiEntityTreeItem<T> entity = tree.FindFolder(originPath)?.Children?.OfType<MultiEntityTreeItem<T>>().FirstOrDefault(x => x.Entity == item.Entity);

                    if (entity != null)
                    {
                        if (treeItem.ParentFolder == null)
                            throw new ArgumentException("treeItem.ParentFolder");

                        FolderTreeItem destinationFolder = tree.FindFolder(destintation);

                        // The mirrored item takes the same index that the moved item now has in
                        // its new parent. If the destination path is missing, nothing moves.
                        if (destinationFolder != null)
                            destinationFolder.MoveItem(entity, false, false, treeItem.ParentFolder.Children.IndexOf(treeItem));
                    }
                }

                // Folders are mirrored separately, by looking up the moved folder's old path.
                if (!(treeItem is FolderTreeItem folderTreeItem))
                    continue;

                if (treeItem.ParentFolder == null)
                    throw new ArgumentException("treeItem.ParentFolder");

                FolderTreeItem folder = tree.FindFolder(destintation);

                if (folder == null)
                    continue;

                // The old path is the origin path plus the folder name, so origin A and folder B
                // give A\B.
                folder.MoveItem(tree.FindFolder($@"{originPath}\{folderTreeItem.FolderName}"), false, false, treeItem.ParentFolder.Children.IndexOf(treeItem));
            }
        }

        public void OnFolderDeleted(FolderTreeItem folder)
        {
            RootFolder rootFolder = TreeHelper.GetRootFolder(folder);
            string     folderName = folder.GetFullPath();

            foreach (RootFolder tree in Trees.NotEqual(rootFolder))
            {
                // The deleted folder's full path is looked up in each other tree.
                FolderTreeItem folderTreeItem = tree.FindFolder(folderName);

                if (folderTreeItem == null)
                    continue;

                // A match that has no parent folder is left in place.
                folderTreeItem.ParentFolder?.RemoveItem(folderTreeItem, true);
            }

        }

        public void OnFolderCreated(FolderTreeItem folder)
        {
            if (folder == null)
                throw new ArgumentNullException(nameof(folder));
            // A root folder cannot be mirrored, since the copy is placed under the parent's path.
            if (folder.ParentFolder == null)
                throw new InvalidOperationException("Parent folder can't be null");


            RootFolder rootFolder = TreeHelper.GetRootFolder(folder);
            string     parentFolderName = folder.ParentFolder.GetFullPath();

            // Null entries in Trees are skipped here.
            foreach (RootFolder tree in Trees.NotNull().NotEqual(rootFolder))
            {
                FolderTreeItem parentFolder = tree.FindFolder(parentFolderName);

                if (parentFolder == null)
                    continue;

                // The copy is an empty folder with the same name, and it shares the target
                // parent's undo manager and observer.
                parentFolder.AddItem(new FolderTreeItem(folder.FolderName, parentFolder, parentFolder.UndoRedoManager, observer: parentFolder.Observer), true);
            }
        }

        public void OnFolderRenamed(FolderTreeItem folder, string previousFolderName)
        {
            RootFolder rootFolder = TreeHelper.GetRootFolder(folder);
            string parentFolderName = folder.ParentFolder.GetFullPath();

            foreach (RootFolder tree in Trees.NotEqual(rootFolder))
            {
                // The source folder already carries its new name, so the counterpart is found
                // under the same parent path by its previous name, compared case-insensitively.
                // Only FolderName changes.
                var renamedFolder = tree.FindFolder(parentFolderName)
                    ?.GetChildFolders()
                    ?.FirstOrDefault(x => string.Equals(x.FolderName, previousFolderName, StringComparison.OrdinalIgnoreCase));

                if (renamedFolder != null)
                    renamedFolder.FolderName = folder.FolderName;
            }
        }

    }
}
