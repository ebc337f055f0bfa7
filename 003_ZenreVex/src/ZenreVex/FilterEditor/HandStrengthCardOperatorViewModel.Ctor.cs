using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	public partial class HandStrengthCardOperatorViewModel
	{
		/// <summary>
		/// An operator between the items of the card that is its parent.
		/// </summary>
		public HandStrengthCardOperatorViewModel( HandStrengthCardOperator model, UndoRedoManager undoRedoManager, HandStrengthCardViewModel parent, bool setModel = true )
			: base( model, setModel, parent )
		{
			undoRedoMng = undoRedoManager;
		}
	}
}
