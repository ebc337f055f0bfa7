/*
 * ViewedFiltersProvider keeps a list of selected filter view models, with the latest selection
 * last, fed by an event-aggregator subscription. FilterViewModel wraps a Filter: SetModel splits
 * it across five tab view models and GetModel writes them back into one Filter. Each tab's
 * Selected event updates SelectedTab, and undo and redo go to that tab's own manager. A rename
 * after loading is saved to the repository at once; SaveCommand saves the whole rebuilt filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	public class ViewedFiltersProvider
	{
		/// <summary>
		/// A static constructor runs before the class is first used, so selections are recorded
		/// only from then on.
		/// </summary>
		static ViewedFiltersProvider()
		{
			ViewedFilters = new List<FilterViewModel>();
			Workflow.EventAggregator.GetEvent<SelectedItemChangedInItemsPool<FilterViewModel>>().Subscribe(OnFilterChanged);
		}

		/// <summary>
		/// Removing before adding keeps each filter once with the newest selection last; e.g. [A,
		/// B] with A selected becomes [B, A].
		/// </summary>
		private static void OnFilterChanged(FilterViewModel obj)
		{
			ViewedFilters.RemoveIfExists(obj);
			ViewedFilters.Add(obj);
		}

		public static List<FilterViewModel> ViewedFilters;
	}

	public class ViewedMultiEntitiesProvider<T>
	{
		public List<T> ViewedEntities;
		/// <summary>
		/// Applies the same move-to-end ordering to an instance list of any entity type.
		/// </summary>
		private void OnFilterChanged(T obj)
		{
			ViewedEntities.RemoveIfExists(obj);
			ViewedEntities.Add(obj);
		}
	}

	public partial class FilterViewModel : ViewModelBase<Filter>
	{
		public UndoRedoManager UndoRedoManager;

		private string _name;
		private bool _isNameInEditMode;

		private FilterActionTabViewModel _actionTab;
		private HandStrengthTabViewModel _handStrengthTab;
		private PreflopTabViewModel _preflopTab;
		private BetSizingTabViewModel _betSizing;
		private FilterGroupsTabViewModel _groups;
		private bool _isActionDetailsCollapsed;
		private object _selectedTab;
		private bool _buildSecondDiagram;
		private bool _isSelected;
		private bool _isEditingBlocked;
		private ICommand _save;
		private ICommand _clone;

		/// <summary>
		/// The action, hand-strength, bet-sizing and groups tabs each get their own
		/// UndoRedoManager, so undo history stays per tab; preflop gets none. Selected handlers are
		/// attached before ActionTab.IsSelected is set, so a Selected event it raises reaches
		/// OnTabChanged and sets SelectedTab.
		/// </summary>
		public override void SetModel(Filter model)
		{
			{
				Name = model.Name;
				ActionTab = new FilterActionTabViewModel(model, new UndoRedoManager(), true, this);
				HandStrengthTab = new HandStrengthTabViewModel(model, new UndoRedoManager(), true, this);
				PreflopTab = new PreflopTabViewModel(model, true, null);
				
				BetSizing = new BetSizingTabViewModel(model, new UndoRedoManager(), null);
				Groups = new FilterGroupsTabViewModel(model, new UndoRedoManager(), null);

				ActionTab.Selected += OnTabChanged;
				HandStrengthTab.Selected += OnTabChanged;
				PreflopTab.Selected += OnTabChanged;
				BetSizing.Selected += OnTabChanged;
				Groups.Selected += OnTabChanged;

				ActionTab.IsSelected = true;
				BuildSecondDiagram = model.BuildSecondDiagram;
				// Editing is blocked only for locked filters that are also hidden in the editor or
				// from an unpurchased pack; e.g. a locked, visible, purchased filter stays
				// editable.
				IsEditingBlocked = model.IsLocked && (model.IsHiddenInEditor || !LicenseProvider.IsPackPurchased(model.PackId));
			}
		}

		/// <summary>
		/// Mutates the passed Filter with the name and every tab's state, then returns that same
		/// instance.
		/// </summary>
		public override Filter GetModel(Filter model)
		{
			{
				// Surrounding whitespace is dropped; a null name stays null.
				model.Name = Name?.Trim();
				ActionTab.GetModel(model);

				HandStrengthTab.GetModel(model);
				PreflopTab.GetModel(model);
				BetSizing.GetModel(model);
				Groups.GetModel(model);
				model.BuildSecondDiagram = BuildSecondDiagram;
			}

			return model;
		}

		public string Name
		{
			get { return _name; }
			set
			{
				// The first assignment from SetModel (when _name is still null), null values and
				// unchanged names skip this. A real rename reloads the stored filter by Model.Id
				// and saves the new, untrimmed name right away.
				if (_name != null &&
				    value != null && 
				    _name != value)
				{
					var filter = Workflow.Get<Repository<Filter>>().GetById(Model.Id);

					if (filter != null)
					{
						filter.Name = value;
						filter.SaveEntity();
					}
				}

				_name = value;
				RaisePropertyChanged("Name");
			}
		}

		public bool IsNameInEditMode
		{
			get { return _isNameInEditMode; }
			set
			{
				_isNameInEditMode = value;
				RaisePropertyChanged("IsNameInEditMode");
			}
		}

		private void OnTabChanged(object tab)
		{
			SelectedTab = tab;
		}

		public FilterActionTabViewModel ActionTab
		{
			get { return _actionTab; }
			set
			{
				_actionTab = value;
				RaisePropertyChanged("ActionTab");
			}
		}

		public HandStrengthTabViewModel HandStrengthTab
		{
			get { return _handStrengthTab; }
			set
			{
				_handStrengthTab = value;
				RaisePropertyChanged("HandStrengthTab");
			}
		}

		public PreflopTabViewModel PreflopTab
		{
			get { return _preflopTab; }
			set
			{
				_preflopTab = value;
				RaisePropertyChanged("PreflopTab");
			}
		}

		public BetSizingTabViewModel BetSizing
		{
			get { return _betSizing; }
			set
			{
				_betSizing = value;
				RaisePropertyChanged("BetSizing");
			}
		}

		public FilterGroupsTabViewModel Groups
		{
			get { return _groups; }
			set
			{
				_groups = value;
				RaisePropertyChanged("Groups");
			}
		}

		public bool IsActionDetailsCollapsed
		{
			get { return _isActionDetailsCollapsed; }
			set
			{
				_isActionDetailsCollapsed = value;
				RaisePropertyChanged("IsActionDetailsCollapsed");
			}
		}

		public object SelectedTab
		{
			get { return _selectedTab; }
			set
			{
				_selectedTab = value;
				RaisePropertyChanged("SelectedTab");
			}
		}

		public bool BuildSecondDiagram
		{
			get { return _buildSecondDiagram; }
			set
			{
				_buildSecondDiagram = value;
				RaisePropertyChanged("BuildSecondDiagram");
			}
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				RaisePropertyChanged("IsSelected");
			}
		}

		public bool IsEditingBlocked
		{
			get { return _isEditingBlocked; }
			set
			{
				_isEditingBlocked = value;
				RaisePropertyChanged("IsEditingBlocked");
			}
		}

		public void UndoExecute()
		{
			// Undo runs only if the selected tab implements IUndoRedoScope and has undo
			// operations; otherwise nothing happens. RedoExecute mirrors this.
			if (SelectedTab is IUndoRedoScope && ((SelectedTab as IUndoRedoScope).UndoRedoManager.HasUndoOperations))
			{
				(SelectedTab as IUndoRedoScope).UndoRedoManager.Undo();
			}
		}

		public void RedoExecute()
		{
			if (SelectedTab is IUndoRedoScope && ((SelectedTab as IUndoRedoScope).UndoRedoManager.HasRedoOperations))
			{
				(SelectedTab as IUndoRedoScope).UndoRedoManager.Redo();
			}
		}

		private void CreateCommands()
		{
			SaveCommand = new RelayCommand(SaveExecute);
		}

		public ICommand SaveCommand
		{
			get { return _save; }
			private set { _save = value; }
		}

		public ICommand CloneCommand
		{
			get { return _clone; }
			private set { _clone = value; }
		}

		public ICommand RenameCommand
		{
			get
			{
				// Each read builds a new command that only switches the name into edit mode.
				return new RelayCommand(() =>
				{
					IsNameInEditMode = true;
				});
			}
		}

		public void SaveExecute()
		{
			// Saves the Filter rebuilt by the parameterless GetModel.
			GetModel().SaveEntity();
		}
	} 
}
