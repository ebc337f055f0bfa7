/*
 * View model behind the popup HUD editor window. It holds a root popup and a current selection,
 * exposes the dialogs, toolbar buttons, filter tree and panel-collapse flags for binding, and
 * sends undo, redo, delete and table creation to the selected popup's selected stat page.
 * Undo/redo state lives on that stat page, so commands and shortcuts act on whatever page is
 * selected when they run. Assigning a new root also selects it, and clearing the selection falls
 * back to the root. When the parent window closes, the two collapse flags are written back to the
 * editor configuration.
 */
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.PopupHudEditor.AddItemsToolbar;

namespace ZenreVex.PopupHudEditor
{
	public partial class EditorViewModel : ObservableObject, ITemplatedEntityDialogObserver<FontOptions>,
		ITemplatedEntityDialogObserver<CellBackground>, ITemplatedEntityDialogObserver<BorderOptions>, IAddTable, IHasUndoRedoCommands, IParentWindowClosingObserver,
		IKeyboardScope
	{
		/// <summary>
		/// Protected so that derived view models can reach player data.
		/// </summary>
		protected PlayersRepository PlayersRepository;

		/// <summary>
		/// Read through the current selection on every access, so the manager follows the selected
		/// page and is null when no popup or stat page is selected.
		/// </summary>
		public UndoRedoManager UndoRedoManager
		{
			get => this.SelectedPopup?.SelectedStatPage?.UndoRedoManager;
		}

		private NavigationMenuViewModel navigationMenu;

		public NavigationMenuViewModel NavigationMenu
		{
			get { return this.navigationMenu; }
			set
			{
				this.navigationMenu = value;
				this.RaisePropertyChanged(nameof(this.NavigationMenu));
			}
		}

		private PopupViewModel rootPopup;

		public PopupViewModel RootPopup
		{
			get => rootPopup;
			set
			{
				this.rootPopup = value;
				// Selecting the new root here means the selection never keeps pointing into a tree
				// that has been replaced.
				this.SelectedPopup = value;
				this.RaisePropertyChanged(nameof(RootPopup));
			}
		}

		private PopupViewModel selectedPopup;

		public PopupViewModel SelectedPopup
		{
			// An unset backing field reads as the root, so bindings see the root until something
			// else is chosen.
			get => this.selectedPopup ?? this.RootPopup;
			set
			{
				// Assigning the current value returns early, so no change notification is raised.
				if (selectedPopup == value)
				{
					return;
				}

				// Null is turned into the root popup, so callers can clear the selection by
				// passing the result of a parent lookup that found nothing.
				if (value == null)
				{
					selectedPopup = RootPopup;
				}
				else
				{
					selectedPopup = value;
				}

				this.RaisePropertyChanged(nameof(SelectedPopup));
			}
		}

		private AddTableDialogViewModel addTableDialog;

		public AddTableDialogViewModel AddTableDialog
		{
			get { return this.addTableDialog; }
			set { this.addTableDialog = value; }
		}

		private bool allowNotesContainer;
		
		public bool AllowNotesContainer
		{
			get => allowNotesContainer;
			set => allowNotesContainer = value;
		}

		private TemplatableEntityDialogViewModel<FontOptions, FontOptionsViewModel> fontDialog;

		public TemplatableEntityDialogViewModel<FontOptions, FontOptionsViewModel> FontDialog
		{
			get { return this.fontDialog; }
			set
			{
				this.fontDialog = value;
				this.RaisePropertyChanged(nameof(FontDialog));
			}
		}

		private TemplatableEntityDialogViewModel<CellBackground, CellBackgroundViewModel> backgroundDialog;

		public TemplatableEntityDialogViewModel<CellBackground, CellBackgroundViewModel> BackgroundDialog
		{
			get { return this.backgroundDialog; }
			set
			{
				this.backgroundDialog = value;
				this.RaisePropertyChanged(nameof(BackgroundDialog));
			}
		}

		private TemplatableEntityDialogViewModel<BorderOptions, BorderOptionsViewModel> editorBorderDialog;

		public TemplatableEntityDialogViewModel<BorderOptions, BorderOptionsViewModel> EditorBorderDialog
		{
			get { return this.editorBorderDialog; }
			set
			{
				this.editorBorderDialog = value;
				this.RaisePropertyChanged(nameof(EditorBorderDialog));
			}
		}

		private bool isPropertiesPanelCollapsed;

		public bool IsPropertiesPanelCollapsed
		{
			get { return this.isPropertiesPanelCollapsed; }
			set
			{
				this.isPropertiesPanelCollapsed = value;
				this.RaisePropertyChanged(nameof(this.IsPropertiesPanelCollapsed));
			}
		}

		private bool isFiltersPanelCollapsed;
		public bool IsFiltersPanelCollapsed
		{
			get { return this.isFiltersPanelCollapsed; }
			set
			{
				this.isFiltersPanelCollapsed = value;
				this.RaisePropertyChanged(nameof(this.IsFiltersPanelCollapsed));
			}
		}

		private AddNotesContainerButtonViewModel addNotesContainerButton;

		public AddNotesContainerButtonViewModel AddNotesContainerButton
		{
			get { return this.addNotesContainerButton; }
			set
			{
				this.addNotesContainerButton = value;
				this.RaisePropertyChanged(nameof(AddNotesContainerButton));
			}
		}

		private AddHandsContainerButtonViewModel addHandsContainerButton;

		public AddHandsContainerButtonViewModel AddHandsContainerButton
		{
			get { return this.addHandsContainerButton; }
			set
			{
				this.addHandsContainerButton = value;
				this.RaisePropertyChanged(nameof(AddHandsContainerButton));
			}
		}

		private AddPreflopDiagramButtonViewModel addPreflopDiagramButton;

		public AddPreflopDiagramButtonViewModel AddPreflopDiagramButton
		{
			get { return this.addPreflopDiagramButton; }
			set
			{
				this.addPreflopDiagramButton = value;
				this.RaisePropertyChanged(nameof(AddPreflopDiagramButton));
			}
		}

		private AddTabsButtonViewModel addTabsButton;

		public AddTabsButtonViewModel AddTabsButton
		{
			get { return this.addTabsButton; }
			set
			{
				this.addTabsButton = value;
				this.RaisePropertyChanged(nameof(AddTabsButton));
			}
		}

		private AddPostflopDiagramButtonViewModel addPostflopDiagramButton;

		public AddPostflopDiagramButtonViewModel AddPostflopDiagramButton
		{
			get { return this.addPostflopDiagramButton; }
			set
			{
				this.addPostflopDiagramButton = value;
				this.RaisePropertyChanged(nameof(AddPostflopDiagramButton));
			}
		}

		private MultiEntityRootFolder<Filter> filtersTree;

		public MultiEntityRootFolder<Filter> FiltersTree
		{
			get { return this.filtersTree; }
			set
			{
				this.filtersTree = value;
				this.RaisePropertyChanged(nameof(FiltersTree));
			}
		}
		
		private bool allowDisplayOptions;
		public bool AllowDisplayOptions
		{
			get { return this.allowDisplayOptions; }
			set
			{
				this.allowDisplayOptions = value;
				this.RaisePropertyChanged(nameof(AllowDisplayOptions));
			}
		}
		
		public ICommand SaveProfileCommand { get; set; }
		public ICommand PreviewCommand { get; set; }
		public ICommand SwitchIsCollapsedPropertiesCommand { get; set; }
		public ICommand SwitchIsCollapsedFiltersCommand { get; set; }
		public ICommand UndoCommand { get; set; }

		public ICommand RedoCommand { get; set; }

		/// <summary>
		/// The undo and redo commands get can-execute delegates, and OnKeyPressed checks these
		/// before running a shortcut.
		/// </summary>
		private void initializeCommands()
		{
			this.UndoCommand = new RelayCommand(this.undo, this.canUndo);
			this.RedoCommand = new RelayCommand(this.redo, this.canRedo);
			this.PreviewCommand = new RelayCommand(this.PreviewExecute, this.PreviewCanExecute);
			this.SwitchIsCollapsedPropertiesCommand = new RelayCommand(this.switchIsCollapsedProperties);
			this.SwitchIsCollapsedFiltersCommand = new RelayCommand(this.switchIsCollapsedFilters);
		}

		public void UndoExecute()
		{
		}

		/// <summary>
		/// Nothing happens when no stat page is selected. For example, AddTable(3, 2) runs the
		/// page's centre-creation command with CreateTableCommandParameter(0, 0, 3, 2).
		/// </summary>
		public void AddTable(int columns, int rows)
		{
			if (this.SelectedPopup?.SelectedStatPage != null)
			{
				this.SelectedPopup.SelectedStatPage.CreateTableInCenterCommand.Execute(new CreateTableCommandParameter(0, 0, columns, rows));
			}
		}

		/// <summary>
		/// The nearest PopupViewModel ancestor of the clicked item becomes the selection. If that
		/// lookup yields null, the setter falls back to the root.
		/// </summary>
		public void OnItemInWorkingAreaSelected(ViewModelBase item)
		{
			this.SelectedPopup = item.FindParent<PopupViewModel>();
		}

		public void OnStatPageItemRemoved(StatPageItemViewModel removedItem)
		{
			//if the selected popup is deleted - switch selection to its parent popup
			if (removedItem.Content is PopupViewModel && this.SelectedPopup == removedItem.Content)
			{
				// The popup that encloses the removed item takes over the selection. Null again
				// resolves to the root.
				this.SelectedPopup = removedItem.FindParent<PopupViewModel>();
			}
		}

		/// <summary>
		/// The configuration is saved only when at least one collapse flag differs from the stored
		/// value, and then both flags are written together in a single Save.
		/// </summary>
		public void OnParentWindowClosing()
		{
			if (ConfigPopupHudEditor.I.IsPropertiesPanelCollapsed != this.IsPropertiesPanelCollapsed ||
			    ConfigPopupHudEditor.I.IsFiltersPanelCollapsed != this.IsFiltersPanelCollapsed)
			{
				ConfigPopupHudEditor.I.IsFiltersPanelCollapsed = IsFiltersPanelCollapsed;
				ConfigPopupHudEditor.I.IsPropertiesPanelCollapsed = IsPropertiesPanelCollapsed;
				ConfigPopupHudEditor.I.Save();
			}
		}

		/// <summary>
		/// Returns true when the key was handled. The modifier test is an exact match, so
		/// Ctrl+Shift+Z gives Modifiers = Control|Shift, fails both checks and returns false unless
		/// the key is Delete.
		/// </summary>
		public bool OnKeyPressed(KeyEventArgs e)
		{
			if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Z && this.UndoCommand.CanExecute(null))
			{
				this.UndoCommand.Execute(null);
				return true;
			}

			if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Y && this.RedoCommand.CanExecute(null))
			{
				this.RedoCommand.Execute(null);
				return true;
			}

			// Delete is treated as handled whatever the modifiers are, and even when no stat page
			// is selected.
			if (e.Key == Key.Delete)
			{
				// The null-conditional operators guard only the popup and page lookups. The page's
				// delete command then decides what to remove.
				this.SelectedPopup?.SelectedStatPage?.DeleleSelectedItemsCommand.Execute(null);
				return true;
			}

			return false;
		}
    }
}
