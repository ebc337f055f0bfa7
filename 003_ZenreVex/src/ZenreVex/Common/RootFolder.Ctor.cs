using ZenreVex.Common.SearchDialog;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.Common
{
    public partial class RootFolder
    {
        public RootFolder(string folderName, UndoRedoManager undoRedoManager, ITreeObserver observer)
            : base(folderName, null, undoRedoManager, observer)
        {
            UndoRedoManager = undoRedoManager;
            Observer = observer;
            SearchBox = new SearchBoxViewModel(new SearchController(this, new SearchHitPolicyWordByWord(), this, int.MaxValue));

            InitCommands();
        }
    }
}
