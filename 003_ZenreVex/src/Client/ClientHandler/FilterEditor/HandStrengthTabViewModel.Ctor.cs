using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	public partial class HandStrengthTabViewModel
	{
		public HandStrengthTabViewModel(Filter model, UndoRedoManager undoRedoManager, bool setModel = true, object parent = null)
			: base(model, false, parent)
		{
			UndoRedoManager = undoRedoManager;
			if (setModel)
				SetModel(model);
		}
	}
}
