using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.Common
{
    public partial class MultiEntityRootFolder<T>
    {
        public MultiEntityRootFolder(string relativeDir, UndoRedoManager undoRedoManager, ITreeObserver observer)
            : base(relativeDir, undoRedoManager, observer)
        {
            Observer = observer;

            InitCreateEntityCommand();
            SelectedItemChanged += OnRootFolderSelectionChanged;
            Workflow.EventAggregator.GetEvent<MultiEntitySaved<T>>().Subscribe(OnEntityChanged);
        }
    }
}
