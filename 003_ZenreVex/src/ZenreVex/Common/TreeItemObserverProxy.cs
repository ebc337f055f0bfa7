/*
 * Fans each tree event out to every observer in the Observers array, so several listeners can sit
 * behind one ITreeObserver.
 */
using Common;

namespace ZenreVex.Common
{
    public partial class TreeItemObserverProxy : ITreeObserver
    {
        /// <summary>
        /// The array must be assigned before any event arrives, because each method reads it
        /// directly.
        /// </summary>
        private ITreeObserver[] _observers;
        public ITreeObserver[] Observers
        {
            get => _observers;
            set => _observers = value;
        }
        public void OnItemMoved(ITreeItem treeItem, FolderTreeItem origin, FolderTreeItem destination)
        {
            // Arguments pass through unchanged; apart from the array, the proxy keeps no state.
            Observers.ForEach(x => x.OnItemMoved(treeItem, origin, destination));
        }

        public void OnFolderDeleted(FolderTreeItem folder)
        {
            Observers.ForEach(x => x.OnFolderDeleted(folder));
        }

        public void OnFolderCreated(FolderTreeItem folder)
        {
            Observers.ForEach(x => x.OnFolderCreated(folder));
        }

        public void OnFolderRenamed(FolderTreeItem folder, string previousFolderName)
        {
            Observers.ForEach(x => x.OnFolderRenamed(folder, previousFolderName));
        }
    }
}
