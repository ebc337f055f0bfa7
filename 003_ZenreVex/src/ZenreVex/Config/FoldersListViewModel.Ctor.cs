using System.Collections.Generic;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.Config
{
  public partial class FoldersListViewModel
  {
    public FoldersListViewModel(List<FolderModel> model, UndoRedoManager undoRedoManager = null) : base(model, undoRedoManager)
    {
    }
  }
}
