using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.FilterEditor
{
	public partial class FilterActionTabViewModel
	{
		/// <summary>
		/// The actions tab of a filter: the action rows of its four streets; follows the selection and the
		/// adding and removing of actions and rows.
		/// </summary>
		public FilterActionTabViewModel(Model.Filter model, UndoRedoManager undoRedoManager, bool setModel = true, object parent = null)
			: base(model, false, parent)
		{
			UndoRedoManager = undoRedoManager;

			var events = global::Common.Workflow.EventAggregator;
			events.GetEvent<ActionRowSelected>().Subscribe(SelectActionRowPart_OfTransaction);
			events.GetEvent<ActionRowUnselected>().Subscribe(SetActiveRow_OfTransaction);
			events.GetEvent<ActionInFilterSelected>().Subscribe(SelectActionPart_OfTransaction);
			events.GetEvent<ActionInFilterUnselected>().Subscribe(UnselectActionPart_OfTransaction);
			events.GetEvent<ActionRowRemoved>().Subscribe(ActionRowDeleted);
			events.GetEvent<ActionAdded>().Subscribe(ActionCreated);
			events.GetEvent<ActionRemoved>().Subscribe(ActionDeleted);

			if (setModel)
				SetModel(model);
		}
	}
}
