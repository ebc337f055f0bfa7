/*
 * A hand-strength tab that loads the filter's hand-strength card into an expression panel sharing
 * the tab's UndoRedoManager and writes it back on GetModel. It raises Selected so FilterViewModel
 * can send undo and redo here.
 */
using System;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	public partial class HandStrengthTabViewModel : ViewModelBase<Filter>, ISelectable, IUndoRedoScope
	{
		public UndoRedoManager UndoRedoManager { get; set; }

		private bool _isSelected;
		private HandStrengthExpressionPanelViewModel _handStrengthExpressionPanel;

		public override void SetModel(Filter model)
		{
			// UndoRedoManager must be set before this runs, since the panel receives it. A missing
			// card is replaced by a new HandStrengthCard, so the panel always has one to edit.
			ExpressionPanelPanel = model.HandStregth.Card != null ? new HandStrengthExpressionPanelViewModel(model.HandStregth.Card, UndoRedoManager, true) : new HandStrengthExpressionPanelViewModel(new HandStrengthCard(), UndoRedoManager, true);
		}

		public override Filter GetModel(Filter model)
		{
			var card = ExpressionPanelPanel.GetModel();
			// A null or empty card is stored as a fresh blank card, so the model never holds null
			// here.
			if (card != null && !card.IsEmpty)
				model.HandStregth.Card = card;
			else
				model.HandStregth.Card = new HandStrengthCard();
			return model;
		}

		public event Action<HandStrengthTabViewModel> Selected;

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				// Selected fires only on a change from false to true; setting true again or
				// deselecting raises nothing.
				var itemChanged = _isSelected != value;
				_isSelected = value;

				if (itemChanged && value)
					Selected(this);

				RaisePropertyChanged("IsSelected");
			}
		}

		public bool IsDefault { 
			get { return ExpressionPanelPanel.IsDefault; }
		}

		public HandStrengthExpressionPanelViewModel ExpressionPanelPanel
		{
			get { return _handStrengthExpressionPanel; }
			set
			{
				_handStrengthExpressionPanel = value;
                RaisePropertyChanged("ExpressionPanel");
			}
		}
	}
}
