using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
	public partial class StatsTablePageItemViewModel
	{
		public StatsTablePageItemViewModel(StatPageItem model, StatsTableViewModel table, UndoRedoManager undoRedoManager, object parent)
			: base(model, table, undoRedoManager, parent)
		{
			this.table = table;
			this.undoRedoManager = undoRedoManager;
		}
	}
}
