/*
 * Presents a hand strength card as an editable tree of cell, operator and nested card view models,
 * and writes that tree back to the model. Edits go through InsertItem and RemoveItem, which push
 * the inverse step onto the shared undo manager. AddNot and ClearAllItems group several such edits
 * into one UndoTransaction. Recursive helpers walk nested cards to gather cells, test membership,
 * clear selection and assign tree levels. A change to Items re-evaluates IsEmpty and then
 * publishes an items-changed event.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

using Common;
using static Common.Workflow;

using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor {
	public partial class HandStrengthCardViewModel : ViewModelBase<HandStrengthCard>, ISelectable {
		/// <summary>
		/// Passed to every child view model created here, so nested edits share one undo history.
		/// </summary>
		private readonly UndoRedoManager undoRedoManager;

		private System.Collections.ObjectModel.ObservableCollection<object> _items;
		private bool _isSelected;
		private bool _isEmpty;
		private bool _isRootCard;
		private HandStrengthCardCellViewModel _selectedCardCell;
		private bool _isFirstItem;
		private int _treeLevel;

		/// <summary>
		/// Appends to Items without clearing it. Each model item gets a view model chosen by its
		/// runtime type, and items of any other type are skipped.
		/// </summary>
		public override void SetModel( HandStrengthCard model ) {
			foreach( var item in model.Items ) {
				if( item is HandStrengthCardCell ) {
					Items.Add( new HandStrengthCardCellViewModel( item.Cast<HandStrengthCardCell>(), undoRedoManager, this, true ) );
				} else if( item is HandStrengthCardOperator ) {
					Items.Add( new HandStrengthCardOperatorViewModel( item.Cast<HandStrengthCardOperator>(), undoRedoManager, this, true ) );
				} else if( item is HandStrengthCard ) {
					Items.Add( new HandStrengthCardViewModel( item as HandStrengthCard, undoRedoManager, this ) );
				}
			}
		}

		/// <summary>
		/// Replaces model.Items with the models of the child view models, dropping null entries at
		/// both stages.
		/// </summary>
		public override HandStrengthCard GetModel( HandStrengthCard model ) {
			if( model == null ) {
				return null;
			}
			model.Items = Items?.Cast<ViewModelBase>().NotNull().Select( x => x.GetModelBase() ).NotNull().Cast<ProtoObject>()
				.ToList();
			return model;
		}

		/// <summary>
		/// Selects the first cell anywhere in the subtree and reports it to the nearest expression
		/// panel ancestor. First() throws if the card has no cells at all.
		/// </summary>
		public ICommand SelectCommand => new RelayCommand( () => {
			GetAllCells().First().IsSelected = true;
			this.FindParent<HandStrengthExpressionPanelViewModel>().OnSelectionInitiated(
				new SelectionInitiatedArgs( GetAllCells().First(), false, false, false ) );
		}, () => !IsSelected && IsEmpty && SelectedCardCell == null );

		public System.Collections.ObjectModel.ObservableCollection<object> Items {
			get => _items;
			set {
				_items = value;
				RaisePropertyChanged( nameof( Items ) );
			}
		}

		[UndoRedoTestIgnore]
		public bool IsSelected {
			get => _isSelected;
			set {
				_isSelected = value;
				RaisePropertyChanged( nameof( IsSelected ) );
			}
		}

		public bool IsEmpty {
			get => _isEmpty;
			set {
				// The early return means the empty-changed event is published only on a real
				// change.
				if( _isEmpty == value ) {
					return;
				}
				_isEmpty = value;
				EventAggregator.GetEvent<HandStrengthCardIsEmptyChanged>().Publish( this );
				RaisePropertyChanged( nameof( IsEmpty ) );
			}
		}

		public bool IsRootCard {
			get => _isRootCard;
			set {
				_isRootCard = value;
				RaisePropertyChanged( nameof( IsRootCard ) );
			}
		}

		public HandStrengthCardCellViewModel SelectedCardCell {
			get => _selectedCardCell;
			set {
				_selectedCardCell = value;
				RaisePropertyChanged( nameof( SelectedCardCell ) );
			}
		}

		public bool IsFirstItem {
			get => _isFirstItem;
			set {
				_isFirstItem = value;
				RaisePropertyChanged( nameof( IsFirstItem ) );
			}
		}

		public int TreeLevel {
			get => _treeLevel;
			set {
				_treeLevel = value;
				RaisePropertyChanged( nameof( TreeLevel ) );
			}
		}

		/// <summary>
		/// Also true when the card has no cells.
		/// </summary>
		public bool ContainsSingleCell => GetAllCells().Count() <= 1;

		public HandStrengthCardCellViewModel GetCell( int index ) {
			// The index counts direct cells only, skipping operators and nested cards.
			return Items.OfType<HandStrengthCardCellViewModel>().ElementAt( index );
		}

		public IEnumerable<HandStrengthCardCellViewModel> GetAllCells() {
			// Union drops the repeats that arise because GetAllCards already yields every depth
			// and each card's GetAllCells recurses again.
			return Items.OfType<HandStrengthCardCellViewModel>().Union( GetAllCards().SelectMany( x => x.GetAllCells() ) );
		}

		public void AddItem( object item, bool toPushUndo = true ) {
			InsertItem( Items.Count, item, toPushUndo );
		}

		public void InsertItem( int index, object item, bool toPushUndo = true ) {
			if( toPushUndo ) {
				// The inverse is recorded before the insert, so undo removes this exact item.
				undoRedoManager.Push( new UndoRedoOperation<HandStrengthCardViewModel>( x => x.RemoveItem( item ) ), this );
			}
			if( item is IHasParent ) {
				( ( IHasParent )item ).Parent = this;
			}
			Items.Insert( index, item );
		}

		public void RemoveItem( object item ) {
			// The index is taken before removal so that undo reinserts the item at the same
			// position.
			var index = Items.IndexOf( item );
			undoRedoManager.Push( new UndoRedoOperation<HandStrengthCardViewModel>( x => x.InsertItem( index, item ) ), this );
			Items.Remove( item );
		}

		private void EvaluateIsEmpty() {
			// && binds tighter than ||. A card holding only an operator has no cells and no cards,
			// so both All calls return true and the card counts as empty.
			IsEmpty = Items.Count == 0
					|| GetAllCells().All( x => x.IsEmpty )
					&& GetAllCards().All( x => x.IsEmpty );
		}

		private void EvaluateIsSelected() {
			IsSelected = GetAllCells().Any( x => x.IsSelected );
		}

		public IEnumerable<HandStrengthCardViewModel> GetAllCards() {
			return GetCards().SelectMany( x => x.ToIEnumerableWithSingleItem().Union( x.GetAllCards() ) );
		}

		public IEnumerable<HandStrengthCardViewModel> GetCards() {
			return Items.OfType<HandStrengthCardViewModel>();
		}

		/// <summary>
		/// Toggles a leading Not. With items [cellA, And, cellB], ContainsSingleCell is false, so
		/// the result is [Not, card[cellA, And, cellB]]. With items [cellA], the result is [Not,
		/// cellA]. A second call removes the Not and unwraps a nested card.
		/// </summary>
		public void AddNot() {
			using( new UndoTransaction( undoRedoManager, "AddNot" ) ) {
				if( Items.First() is HandStrengthCardOperatorViewModel && Items.First().Cast<HandStrengthCardOperatorViewModel>().SelectedOperator == HandStrengthOperators.Not ) {
					RemoveItem( Items.First() );
					if( Items.First() is HandStrengthCardViewModel ) {
						var innerCard = Items.First().Cast<HandStrengthCardViewModel>();
						ClearAllItems();
						// The removed inner card keeps its own items, and AddItem sets their
						// Parent back to this card.
						innerCard.Items.ForEach( x => AddItem( x ) );
					}
				} else {
					if( !ContainsSingleCell ) {
						var newItem = new HandStrengthCardViewModel( new HandStrengthCard(), undoRedoManager, this );
						foreach( var item in Items ) {
							newItem.AddItem( item );
						}
						ClearAllItems();
						AddItem( newItem );
					}
					InsertItem( 0, new HandStrengthCardOperatorViewModel( new HandStrengthCardOperator { Operator = HandStrengthOperators.Not }, undoRedoManager, this, true ) );
				}
			}
		}

		public void ClearAllItems() {
			using( new UndoTransaction( undoRedoManager, "" ) ) {
				// ToList makes a copy because RemoveItem changes Items during the loop.
				Items.ToList().ForEach( RemoveItem );
			}
		}

		public void UnselectAllChildren() {
			Items.OfType<ISelectable>().ForEach( x => x.IsSelected = false );
			GetAllCards().ForEach( x => x.UnselectAllChildren() );
		}

		public bool ContainsChild( object item ) {
			return Items.Contains( item ) || GetAllCards().Any( x => x.ContainsChild( item ) );
		}

		public void UpdateChildTreeLevels() {
			foreach( var card in Items.OfType<HandStrengthCardViewModel>() ) {
				// The parent's level must already be set. For example, root 0 gives its child 1
				// and its grandchild 2.
				card.TreeLevel = TreeLevel + 1;
				card.UpdateChildTreeLevels();
			}
		}

		private void ItemsCollectionChanged( object sender, NotifyCollectionChangedEventArgs e ) {
			// IsEmpty is evaluated first, so subscribers to the event see the updated value.
			EvaluateIsEmpty();
			EventAggregator.GetEvent<HandStrengthCardItemsChanged>().Publish( this );
		}

		private void CardCellViewModelIsSelectedChanged( HandStrengthCardCellViewModel cell ) {
			if( ContainsChild( cell ) ) {
				// A deselection sets SelectedCardCell to null even when another cell is the one
				// currently held.
				SelectedCardCell = cell.IsSelected ? cell : null;
			}
		}

		private void CardCellViewModelIsEmptyChanged( HandStrengthCardCellViewModel cardCellViewModel ) {
			// Only direct child cells trigger re-evaluation.
			if( Items.Contains( cardCellViewModel ) ) {
				EvaluateIsEmpty();
			}
		}
	}
}
