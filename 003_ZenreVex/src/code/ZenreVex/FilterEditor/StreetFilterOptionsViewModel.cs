/*
 * Connects one street's filter options to an editor. It turns a StreetFilterOptions model into a
 * street-details view model and a list of action-row view models, and writes them back. The list
 * always ends with one empty row, ready for new input. Inserting or removing a row records the
 * opposite step on the shared undo manager, and changes inside a row prune the empty rows in the
 * middle of the list.
 */
namespace ZenreVex.FilterEditor
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.Linq;
	using System.Windows.Controls;
	using global::Common;
	using Common.UndoRedo.Zenmenia;
	using Model;
	using Poker;

	public partial class StreetFilterOptionsViewModel: ViewModelBase<StreetFilterOptions>
	{
		private readonly UndoRedoManager undoRedo;
		
		private Streets street;
		private bool isPreflopStreet;
		private StreetDetailsViewModel streetDetails;

		public override void SetModel(StreetFilterOptions model)
		{
			// A missing StreetDetails in the model is replaced by a fresh default, so the view
			// model always has one to edit.
			StreetDetails = new StreetDetailsViewModel(model.StreetDetails ?? new StreetDetails(), Street, true, null);

			// Loading passes pushUndo false, so filling the list from the model leaves nothing to
			// undo.
			model.ActionRows
				 .Where(x => !x.IsDefault())
				 .ForEach(row => AddActionRow(new ActionRowViewModel(row, undoRedo, this), false));

			AddEmptyActionRow(false);

			UpdateIsFirstInList();
		}

		public override StreetFilterOptions GetModel(StreetFilterOptions model)
		{
			model.Street = Street;
			// Default details are stored as null, which SetModel turns back into a fresh default.
			model.StreetDetails = StreetDetails.IsDefault ? null : StreetDetails.GetModel();
			// Default rows, including the trailing empty row, are left out of the saved model.
			model.ActionRows = ActionRows.Where(x => !x.IsDefault).Select(x => x.GetModel()).ToList();

			return model;
		}

		public Streets Street
		{
			get => street;
            set => street = value;
        }

		public bool IsPreflopStreet
        {
			get => isPreflopStreet;
            set => isPreflopStreet = value;
        }
		public StreetDetailsViewModel StreetDetails
		{
			get => streetDetails;
            set => streetDetails = value;
        }

		private ObservableCollection<ActionRowViewModel> actionRows;
		public ObservableCollection<ActionRowViewModel> ActionRows
		{
			get => actionRows;
			set
			{
				actionRows = value;
				RaisePropertyChanged(nameof(ActionRows));
			}
		}

		private RelayCommand<ActionRowViewModel> removeActionRowCommand;
		public RelayCommand<ActionRowViewModel> RemoveActionRowCommand
		{
			get => removeActionRowCommand;
            set => removeActionRowCommand = value;
        }

		public void AddEmptyActionRow(bool pushUndo = true)
		{
			AddActionRow(new ActionRowViewModel(new ActionRow(), this.undoRedo, this), pushUndo);
		}

		public void AddActionRow(ActionRowViewModel action, bool pushUndo = true)
		{
			InsertActionRow(ActionRows.Count, action, pushUndo);
		}

		public void InsertActionRow(int index, ActionRowViewModel action, bool pushUndo = true)
		{
			// The transaction groups the undo entry with the insert, so both are undone as one
			// step.
			using (var undoTransaction = new UndoTransaction(this.undoRedo, nameof(InsertActionRow)))
			{
				if (pushUndo)
					this.undoRedo.Push(x => x.RemoveActionRow(action), this, "");
				
				ActionRows.Insert(index, action);
			}
		}

		public void RemoveActionRow(ActionRowViewModel action)
		{
			using (var undoTransaction = new UndoTransaction(undoRedo, "RemoveActoinRow"))
			{
					// The index is read before removal, so undo puts the row back at the same
					// position.
					var index = ActionRows.IndexOf(action);


					// A row that is not in the list is ignored and pushes no undo entry.
					if (index == -1)
						return;

					undoRedo.Push(x => x.InsertActionRow(index, action), this, "" );


					action.IsSelected = false;
					ActionRows.Remove(action);

					// The row that moves into the freed slot is selected, for example removing
					// index 1 of 3 selects the old index 2; removing the last row selects the new
					// last row.
					if (ActionRows.Count > index)
						ActionRows[index].IsSelected = true;
					else if (ActionRows.Count > 0)
						ActionRows.Last().IsSelected = true;

                action.Actions.ForEach(actionInFilter => actionInFilter.IsSelected = false);

				Workflow.EventAggregator.GetEvent<ActionRowRemoved>().Publish(action);
			}
		}

		public void OnChildRowItemsChanged(ActionRowViewModel actionRow)
		{
			var lastActionRow = ActionRows.Last();

			// Removed here without undo entries; the last row and the changed row are kept.
			ActionRows.RemoveAll(x => x.IsActionsEmpty && lastActionRow != x && x != actionRow);

			// This removal goes through RemoveActionRow, so it can be undone.
			if (actionRow != null && actionRow.IsActionsEmpty && actionRow != lastActionRow)
				RemoveActionRow(actionRow);

			// if last row is not empty, add new empty row
			if (!lastActionRow.IsActionsEmpty)
				AddActionRow(new ActionRowViewModel(new ActionRow(), this.undoRedo, this), false);
		}

		public void UpdateIsFirstInList()
		{
			// Every flag is cleared first, so only the current first row is marked.
			ActionRows.ForEach(x => x.IsFirstInList = false);
			var actionRow = ActionRows.FirstOrDefault();

			if (actionRow == null)
				return ;

			actionRow.IsFirstInList = true;
		}

		private void OnCollectionAndContentChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UpdateIsFirstInList();
		}
	}
}
