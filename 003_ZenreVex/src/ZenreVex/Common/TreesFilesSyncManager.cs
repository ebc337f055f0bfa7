/*
 * Mirrors changes to a folder tree of T entities onto the file system, acting as an observer of
 * that tree. Folder moves, renames, creations and deletions become directory operations, and a
 * moved entity item moves its file. The old location is rebuilt from the origin folder or previous
 * name, while the item's current tree path gives the new one. After a folder move or rename, each
 * entity beneath it gets PathDirectory recomputed from its parent folder.
 */
using Common;
using System.Linq;
using ZenreVex.Model;
using System.IO;

namespace ZenreVex.Common
{
    public class TreesFilesSyncManager<T> : ITreeObserver where T : MultiEntity
    {
        public string RootDirectory;
        public void OnItemMoved(ITreeItem treeItem, FolderTreeItem origin, FolderTreeItem destination)
        {
            //обрабатывается при перетаскивании энтити, а не папки
            if ((treeItem as MultiEntityTreeItem<T>) != null)
            {
                var entity = (treeItem as MultiEntityTreeItem<T>).Entity;

                // The entity's directory is updated first, even when no file ends up being moved.
                entity.PathDirectory = TreeHelper.GetAbsolutePath(destination);
                var dragItemPreviousFilePath = TreeHelper.GetAbsolutePath(origin) + "\\" + entity.GetFileName();
                var dragItemNewFilePath = TreeHelper.GetAbsolutePath(treeItem);

                // Moves only when the old file exists and the target is free, so nothing is
                // overwritten and a missing file is skipped.
                if (File.Exists(dragItemPreviousFilePath) && !File.Exists(dragItemNewFilePath))
                {
                    File.Move(dragItemPreviousFilePath, dragItemNewFilePath);
                }

            }
            // A dragged folder is handed to OnFolderMoved, which moves its whole directory.
            if ((treeItem as FolderTreeItem) is FolderTreeItem folder)
                OnFolderMoved(folder, origin, destination);
        }
        public void OnFolderMoved(FolderTreeItem folder, FolderTreeItem origin, FolderTreeItem destination)
        {
            Directory.Move(TreeHelper.GetAbsolutePath(origin) + "\\" + folder.FolderName, TreeHelper.GetAbsolutePath(folder));
            folder.GetAllChildren().OfType<MultiEntityTreeItem<T>>().ForEach(x => x.Entity.PathDirectory = TreeHelper.GetAbsolutePath(x.ParentFolder));

        }
        public void OnFolderDeleted(FolderTreeItem folder)
        {
            DirectoryHelper.DeleteIfExists(TreeHelper.GetAbsolutePath(folder));
        }

        public void OnFolderCreated(FolderTreeItem folder)
        {
            DirectoryHelper.CreateIfNotExists(TreeHelper.GetAbsolutePath(folder));
        }

        public void OnFolderRenamed(FolderTreeItem folder, string previousFolderName)
        {
            var parentFolder = folder.ParentFolder;
            // With no parent the prefix is null, so the old path becomes "\" plus the previous
            // name.
            var parentPath = parentFolder == null ? null : TreeHelper.GetAbsolutePath(parentFolder);

            Directory.Move(parentPath + "\\" + previousFolderName, TreeHelper.GetAbsolutePath(folder));
            folder.GetAllChildren().OfType<MultiEntityTreeItem<T>>().ForEach(x => x.Entity.PathDirectory = TreeHelper.GetAbsolutePath(x.ParentFolder));


        }

        private void OnEntityCreated(T entity)
        {
            // Only while an entity is being created, a file found in the type's default directory
            // is moved into the chosen target folder.
            if (MultiEntityRootFolder<T>.IsExecutingCreateEntity)
            {
                DirectoryHelper.CreateIfNotExists(MultiEntityRootFolder<T>.CreatingEntityTargetFolderPath);

                if (File.Exists(PathsProvider.GetAbsoluteDir<T>() + "\\" + entity.GetFileName()))
                {
                    File.Move(PathsProvider.GetAbsoluteDir<T>() + "\\" + entity.GetFileName(), MultiEntityRootFolder<T>.CreatingEntityTargetFolderPath + "\\" + entity.GetFileName());
                    entity.PathDirectory = MultiEntityRootFolder<T>.CreatingEntityTargetFolderPath;
                }
            }
        }
    }

}
