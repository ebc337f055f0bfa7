using System.Collections.ObjectModel;

using static Common.Workflow;

using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor {
	public partial class HandStrengthCardViewModel {
		/// <summary>
		/// A card of the hand strength expression: its cells, operators and inner cards, under the given parent
		/// (the expression panel or the card holding it); a null model gives an empty card.
		/// </summary>
		public HandStrengthCardViewModel( HandStrengthCard model, UndoRedoManager undoRedoManager, object parent ) : base( model, false, parent ) {
			this.undoRedoManager = undoRedoManager;
			Items = new ObservableCollection<object>();
			Items.CollectionChanged += ItemsCollectionChanged;
			EventAggregator.GetEvent<HandStrengthCellIsSelectedChanged>().Subscribe( CardCellViewModelIsSelectedChanged );
			EventAggregator.GetEvent<HandStrengthCellIsEmptyChanged>().Subscribe( CardCellViewModelIsEmptyChanged );
			if( model != null ) {
				SetModel( model );
			}
			EvaluateIsEmpty();
		}
	}
}
