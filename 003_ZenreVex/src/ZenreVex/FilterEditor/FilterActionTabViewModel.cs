/*
 * Edits one filter's per-street action settings and tracks which action, action row and street are
 * selected. SetModel builds one street options view model per street (preflop, flop, turn, river)
 * and hooks each street's details so that changes recompute IsDefault; GetModel writes back only
 * the streets that differ from defaults, plus the OR flag. Selection requests arrive through
 * OnSelectionInitiated or the private transaction helpers. Selecting keeps at most one action and
 * one row marked selected, and SelectedStreet follows the selected row's parent. The updating flag
 * stops IsDefault from being recomputed while SetModel replaces the street view models.
 */
using System;
using System.Linq;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.FilterEditor
{
	public partial class FilterActionTabViewModel : global::Common.ViewModelBase<ZenreVex.Model.Filter>, ISelectable, ISelectionScope, IUndoRedoScope
	{
		#region Fields

		/// <summary>
		/// True only inside SetModel, while the street properties are being reassigned, so that
		/// UpdateIsDefault does not run against a mix of old and new streets.
		/// </summary>
		private bool updating = false;
		private bool isSelected = false;
		private bool isStreetsOr = false;
		private bool isDefault = false;

		private StreetFilterOptionsViewModel preflopOptions;
		private StreetFilterOptionsViewModel flopOptions;
		private StreetFilterOptionsViewModel turnOptions;
		private StreetFilterOptionsViewModel riverOptions;

		private ActionInFilterViewModel selectedAction;
		private ActionRowViewModel selectedActionRow;
		private StreetFilterOptionsViewModel selectedStreet;

		/// <summary>
		/// Handed to each street view model when SetModel creates it, so it must be assigned before
		/// SetModel is called for those streets to receive it.
		/// </summary>
		private Common.UndoRedo.Zenmenia.UndoRedoManager undoRedoManager;

		public Common.UndoRedo.Zenmenia.UndoRedoManager UndoRedoManager
		{
			get { return undoRedoManager; }
			set { undoRedoManager = value; }
		}

		#endregion

		#region Events

		public event System.Action<FilterActionTabViewModel> Selected;

		#endregion

		#region ViewModel methods

		public override void SetModel(Model.Filter model)
		{
			updating = true;
			// A street missing from the model gets fresh empty options, so all four street
			// properties are non-null after SetModel and later code can use them without checks.
			PreflopOptions = new StreetFilterOptionsViewModel(model.GetStreetOptions(Streets.Preflop) ?? new Model.StreetFilterOptions(), Streets.Preflop, UndoRedoManager);
			FlopOptions = new StreetFilterOptionsViewModel(model.GetStreetOptions(Streets.Flop) ?? new Model.StreetFilterOptions(), Streets.Flop, UndoRedoManager);
			TurnOptions = new StreetFilterOptionsViewModel(model.GetStreetOptions(Streets.Turn) ?? new Model.StreetFilterOptions(), Streets.Turn, UndoRedoManager);
			RiverOptions = new StreetFilterOptionsViewModel(model.GetStreetOptions(Streets.River) ?? new Model.StreetFilterOptions(), Streets.River, UndoRedoManager);

			// Any street's details changing default state triggers a full recompute across all
			// four streets rather than an update for that street alone.
			PreflopOptions.StreetDetails.IsDefaultChanged += () => UpdateIsDefault();
			FlopOptions.StreetDetails.IsDefaultChanged += () => UpdateIsDefault();
			TurnOptions.StreetDetails.IsDefaultChanged += () => UpdateIsDefault();
			RiverOptions.StreetDetails.IsDefaultChanged += () => UpdateIsDefault();

			IsStreetsOr = model.IsStreetsOR;
			updating = false;

			// Runs once, after updating is cleared, because the handlers attached above are
			// suppressed until then.
			UpdateIsDefault();
		}

		/// <summary>
		/// Rebuilds the model's street list from scratch in preflop, flop, turn, river order. A
		/// street whose options report IsDefault is left out entirely, so a filter with no settings
		/// ends up with an empty list.
		/// </summary>
		public override Model.Filter GetModel(Model.Filter model)
		{
			model.Streets.Clear();

			var prefOptions = PreflopOptions.GetModel();
			if(!prefOptions.IsDefault())
				model.Streets.Add(prefOptions);

			var flopOptions = FlopOptions.GetModel();
			if(!flopOptions.IsDefault())
				model.Streets.Add(flopOptions);

			var turnOptions = TurnOptions.GetModel();
			if(!turnOptions.IsDefault())
				model.Streets.Add(turnOptions);

			var riverOptions = RiverOptions.GetModel();
			if(!riverOptions.IsDefault())
				model.Streets.Add(riverOptions);

			model.IsStreetsOR = IsStreetsOr;

			return model;
		}

		#endregion

		#region Properties

		public bool IsSelected
		{
			get { return isSelected; }
			set 
			{
				// Selected is raised only on a false-to-true transition; deselecting, or setting
				// true again, only raises the property change.
				bool changed = isSelected != value;
				isSelected = value;
				if (changed && value)
					Selected(this);
				RaisePropertyChanged("IsSelected");
			}
		}

		public bool IsStreetsOr
		{
			get { return isStreetsOr; }
			set 
			{
				isStreetsOr = value;
				RaisePropertyChanged("IsStreetsOr");
			}
		}

		public bool IsDefault
		{
			get { return isDefault; }
			set
			{
				isDefault = value;
				RaisePropertyChanged("IsDefault");
			}
		}

		public StreetFilterOptionsViewModel PreflopOptions
		{
			get { return preflopOptions; }
			set { preflopOptions = value; RaisePropertyChanged("PreflopOptions"); }
		}

		public StreetFilterOptionsViewModel FlopOptions
		{
			get { return flopOptions; }
			set { flopOptions = value; RaisePropertyChanged("FlopOptions"); }
		}

		public StreetFilterOptionsViewModel TurnOptions
		{
			get { return turnOptions; }
			set { turnOptions = value; RaisePropertyChanged("TurnOptions"); }
		}
		public StreetFilterOptionsViewModel RiverOptions
		{
			get { return riverOptions; }
			set { riverOptions = value; RaisePropertyChanged("RiverOptions"); }
		}

		public ActionInFilterViewModel SelectedAction
		{
			get { return selectedAction; }
			set 
			{
				selectedAction = value;
				RaisePropertyChanged("SelectedAction");
			}
		}

		public ActionRowViewModel SelectedActionRow
		{
			get { return selectedActionRow; }
			set 
			{
				// Returning early on the same row avoids a redundant notification and a redundant
				// SelectedStreet update.
				if (value == selectedActionRow)
					return;

				selectedActionRow = value;
				RaisePropertyChanged("SelectedActionRow");

				// Keeps SelectedStreet in step with the row: a null row clears the street.
				UpdateStreet(value);
			}
		}

		public StreetFilterOptionsViewModel SelectedStreet
		{
			get { return selectedStreet; }
			set 
			{
				selectedStreet = value;
				RaisePropertyChanged("SelectedStreet");
			}
		}

		#endregion

		#region ISelectionScope

		/// <summary>
		/// When an action is the source, both the action and its containing row are selected. If no
		/// street contains the action, the parent lookup returns null and any selected row is
		/// cleared.
		/// </summary>
		public void OnSelectionInitiated(SelectionInitiatedArgs args)
		{
			if (args.Source is ActionInFilterViewModel)
			{
				SelectAction(args.Source as ActionInFilterViewModel);
				SelectActionRow(GetParentActionRow(args.Source as ActionInFilterViewModel));
			}
			else if (args.Source is ActionRowViewModel)
				SelectActionRow(args.Source as ActionRowViewModel);
		}

		#endregion

		#region Logic

		/// <summary>
		/// The previous action is deselected before the new one is stored, and passing null clears
		/// the selection. The IsSelected check skips setting a flag that is already set.
		/// </summary>
		public void SelectAction(ActionInFilterViewModel action)
		{
			if (action == SelectedAction)
				return;

			if (SelectedAction != null)
				SelectedAction.IsSelected = false;

			SelectedAction = action;
			if(action !=null && !action.IsSelected)
				action.IsSelected = true;
		}

		public void SelectActionRow(ActionRowViewModel actionRow)
		{
			if (actionRow == SelectedActionRow)
				return;

			if (SelectedActionRow != null)
				SelectedActionRow.IsSelected = false;

			SelectedActionRow = actionRow;
			if(actionRow!=null && !actionRow.IsSelected)
				actionRow.IsSelected = true;
		}

		/// <summary>
		/// Searches streets in preflop, flop, turn, river order and returns the first row whose
		/// actions contain the given action, or null if no row does.
		/// </summary>
		public ActionRowViewModel GetParentActionRow(ActionInFilterViewModel action)
		{
			ActionRowViewModel actionRow;
			actionRow = PreflopOptions.ActionRows.FirstOrDefault(x => x.Actions.Contains(action));
			if (actionRow != null)
				return actionRow;

			actionRow = FlopOptions.ActionRows.FirstOrDefault(x => x.Actions.Contains(action));
			if (actionRow != null)
				return actionRow;

			actionRow = TurnOptions.ActionRows.FirstOrDefault(x => x.Actions.Contains(action));
			if (actionRow != null)
				return actionRow;

			actionRow = RiverOptions.ActionRows.FirstOrDefault(x => x.Actions.Contains(action));

			return actionRow;
		}

		/// <summary>
		/// Checks row membership across all four streets, stopping at the first street that holds
		/// the row.
		/// </summary>
		public bool Contains(ActionRowViewModel actionRow)
		{
			if (PreflopOptions.ActionRows.Contains(actionRow))
				return true;

			if (FlopOptions.ActionRows.Contains(actionRow))
				return true;

			if (TurnOptions.ActionRows.Contains(actionRow))
				return true;

			return RiverOptions.ActionRows.Contains(actionRow);
		}

		public bool Contains(ActionInFilterViewModel action)
		{
			if (PreflopOptions.ActionRows.Any(x => x.Actions.Contains(action)))
				return true;

			if (FlopOptions.ActionRows.Any(x => x.Actions.Contains(action)))
				return true;

			if (TurnOptions.ActionRows.Any(x => x.Actions.Contains(action)))
				return true;

			if (RiverOptions.ActionRows.Any(x => x.Actions.Contains(action)))
				return true;

			return false;
		}

		/// <summary>
		/// IsDefault is true only if every row on every street has zero actions and every street's
		/// details are default. For example, a single action on the turn makes it false.
		/// </summary>
		private void UpdateIsDefault()
		{
			if(!updating)
				IsDefault = (PreflopOptions.ActionRows.All(x=>x.Actions.Count == 0)) && PreflopOptions.StreetDetails.IsDefault &&
					(FlopOptions.ActionRows.All(x => x.Actions.Count == 0)) && FlopOptions.StreetDetails.IsDefault &&
					(TurnOptions.ActionRows.All(x => x.Actions.Count == 0)) && TurnOptions.StreetDetails.IsDefault &&
					(RiverOptions.ActionRows.All(x => x.Actions.Count == 0)) && RiverOptions.StreetDetails.IsDefault;
		}

		private void UpdateStreet(ActionRowViewModel a)
		{
			// Yields null when the row is null or when its parent is not a street options view
			// model.
			SelectedStreet = a?.Parent as StreetFilterOptionsViewModel;
		}

		/// <summary>
		/// The membership check means a row from outside this tab's streets is ignored rather than
		/// selected.
		/// </summary>
		private void SelectActionRowPart_OfTransaction(ActionRowViewModel a)
		{
			if (Contains(a))
				SelectActionRow(a);
		}

		private void SelectActionPart_OfTransaction(ActionInFilterViewModel a)
		{
			if (Contains(a))
				SelectAction(a);
		}

		/// <summary>
		/// Clears the action selection only if the given action is the one currently selected; any
		/// other action leaves it unchanged.
		/// </summary>
		private void UnselectActionPart_OfTransaction(ActionInFilterViewModel a)
		{
			if (SelectedAction == a)
				SelectAction(null);
		}

		/// <summary>
		/// Like the action version above, this clears the row selection only when the given row is
		/// the selected one.
		/// </summary>
		private void SetActiveRow_OfTransaction(ActionRowViewModel a)
		{
			if (SelectedActionRow == a)
				SelectActionRow(null);
		}

		/// <summary>
		/// Adding or removing rows or actions can change whether every street is empty, so each of
		/// these handlers recomputes IsDefault.
		/// </summary>
		private void ActionRowDeleted(ActionRowViewModel a)
		{
			UpdateIsDefault();
		}

		private void ActionCreated(ActionInFilterViewModel a)
		{
			UpdateIsDefault();
		}

		private void ActionDeleted(ActionInFilterViewModel a)
		{
			UpdateIsDefault();
		}

		#endregion
	}
}
