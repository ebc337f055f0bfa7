using System.Collections.ObjectModel;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
	public partial class StatPageViewModel
	{
		/// <summary>
		/// A tab of a popup in the editor: its items (tables, diagrams, inner tabs, notes, hands), the selection
		/// across them and the commands that add, delete, copy and paste them; its own add-table dialog puts a table at
		/// its top left (an empty page's start offers it).
		/// </summary>
		public StatPageViewModel(StatPage model, UndoRedoManager undoRedoManager, object parent)
			: base(model, false, parent)
		{
			UndoRedoManager = undoRedoManager;
			selectedItems = new ObservableCollection<ISelectable>();
			selectedItems.CollectionChanged += OnSelectedItemsCollectionChanged;
			StatPageItems = new ObservableCollection<StatPageItemViewModel>();
			StatPageItems.CollectionChanged += OnStatPageItemCollectionChanged;
			InitCommands();
			AddTableDialog = new AddTableDialogViewModel(this);
			SetModel(model);
			IsItemsCollectionEmpty = StatPageItems.Count == 0;
		}
	}
}
