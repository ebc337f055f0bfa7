/*
 * Payload naming a tree item, its index and its root folder.
 */
namespace ZenreVex.Common
{
    public class TreeItemEventArgs
    {
        public RootFolder RootFolder;
        public ITreeItem Item;
        public int ItemIndex;
    }
}
