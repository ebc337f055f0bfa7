using System.Collections.ObjectModel;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.Common
{
    public partial class FolderTreeItem
    {
        public FolderTreeItem()
        {
            Children = new ObservableCollection<ITreeItem>();
            Init();
        }

        public FolderTreeItem(string folderName, FolderTreeItem parentFolder, UndoRedoManager undoRedoManager, ITreeObserver observer)
            : this()
        {
            mFolderName = folderName;
            ParentFolder = parentFolder;
            UndoRedoManager = undoRedoManager;
            Observer = observer;
        }
    }
}
