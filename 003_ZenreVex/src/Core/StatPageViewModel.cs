/*
 * Edits one page of items: it holds the page title and the ordered StatPageItems collection,
 * builds them from a StatPage model and writes them back. Commands create tabs, notes, hand
 * containers, tables and preflop diagrams at a point or centred on the visible area, and they also
 * copy, paste, delete and mass-edit items. Selection runs through one selectedItems list that
 * covers both page items and table cells. OnSelectionInitiated drives that list directly and sets
 * ignoreFocusEvents, so item and table callbacks do not also change it. InsertItem subscribes to
 * each item's selection and table-focus events, and RemoveItem unsubscribes them. Each of these
 * two pushes the other onto the undo stack. Pages nested inside popup items defer selection to the
 * root page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.ObjectCopier;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Model;
using Buffer = ZenreVex.Common.Buffer;

namespace ZenreVex.PopupHudEditor
{
	public partial class StatPageViewModel : ViewModelBase<StatPage>, IDropReceiver<DragInfo>, IUndoRedoScope, IFocusable,
		ISelectionScope, IParent, IAddTable, IMultipleFiltersContainer, IMassCloneable,
		IKeyboardScope, IDoubleClickObserver
	{
		/// <summary>
		/// Every add and remove pushes its inverse here, and new children are given this same
		/// manager. SetModel passes it to each child it builds, so it must be assigned before
		/// SetModel for those children to share it.
		/// </summary>
		public UndoRedoManager UndoRedoManager { get; set; }

		/// <summary>
		/// Raised by the IsSelected setter only when the value actually changes.
		/// </summary>
		public event Action<StatPageViewModel> Selected;
		public event Action<StatPageViewModel> Unselected;

		/// <summary>
		/// One list holds both selected page items and selected table cells. Select, Unselect and
		/// the item callbacks keep it in step with each entry's IsSelected flag.
		/// OnSelectedItemsCollectionChanged reads it to choose SelectedPropertiesProvider.
		/// </summary>
		private ObservableCollection<ISelectable> selectedItems;
		/// <summary>
		/// Anchor for Shift range selection in a table. It is set by a plain left click or a
		/// Ctrl-click on a cell, and a Shift click does not move it.
		/// </summary>
		private StatsTableCellViewModel           lastSelectedCell;
		/// <summary>
		/// True only while OnSelectionInitiated runs. During that time the item Selected/Unselected
		/// handlers and the table GotFocusedCell handler leave selectedItems alone.
		/// </summary>
		private bool                              ignoreFocusEvents;

		/// <summary>
		/// Builds one child view model per model item through the factory. It appends them with
		/// pushUndo false, so loading a page creates no undo entries, yet each child is still
		/// subscribed and parented by InsertItem.
		/// </summary>
		public override void SetModel(StatPage model)
		{
			Title = model.Title;
			model.StatPageItems.Select(x => StatPageItemViewModelFactory.GetViewModel(x, UndoRedoManager, this))
				.ForEach(x => AddItem(x, false));
		}

		/// <summary>
		/// Writes into the model passed in and returns it. The item list is replaced by a new list
		/// of each child's own model, in display order.
		/// </summary>
		public override StatPage GetModel(StatPage model)
		{
			model.Title          = Title;
			model.StatPageItems = StatPageItems.Select(x => x.GetModel()).ToList();
			return model;
		}

		private string						title;
		private ObservableCollection<StatPageItemViewModel> statPageItems;
		private Point visibleAreaCenter;

		public string Title
		{
			get => title;
			set
			{
				title = value;
				RaisePropertyChanged(nameof(Title));
			}
		}

		public ObservableCollection<StatPageItemViewModel> StatPageItems
		{
			get => statPageItems;
			set
			{
				statPageItems = value;
				RaisePropertyChanged(nameof(StatPageItems));
			}
		}		

		/// <summary>
		/// Null when the page has no items.
		/// </summary>
		public StatPageItemViewModel FirstItem => StatPageItems.FirstOrDefault();

		public Point VisibleAreaCenter
		{
			get => visibleAreaCenter;
			set
			{
				visibleAreaCenter = value;
				RaisePropertyChanged(nameof(VisibleAreaCenter));
			}
		}

		private StatsTableViewModel selectedStatsTable;

		public StatsTableViewModel SelectedStatsTable
		{
			get => selectedStatsTable;
			set
			{
				selectedStatsTable = value;
				RaisePropertyChanged(nameof(SelectedStatsTable));
			}
		}

		private StatsTableViewModel focusedStatsTable;

		public StatsTableViewModel FocusedStatsTable
		{
			get => focusedStatsTable;
			set
			{
				focusedStatsTable = value;
				RaisePropertyChanged(nameof(FocusedStatsTable));
			}
		}

		private StatPageItemViewModel selectedStatPageItem;

		public StatPageItemViewModel SelectedStatPageItem
		{
			get => selectedStatPageItem;
			set
			{
				selectedStatPageItem = value;
				RaisePropertyChanged(nameof(SelectedStatPageItem));
			}
		}

		private object selectedPropertiesProvider;

		public object SelectedPropertiesProvider
		{
			get => selectedPropertiesProvider;
			set
			{
				selectedPropertiesProvider = value;
				RaisePropertyChanged(nameof(SelectedPropertiesProvider));
			}
		}

		private   bool		   wantsReceiveItem		= true;

		public bool WantsReceiveItem
		{
			get => wantsReceiveItem;
			set
			{
				wantsReceiveItem = value;
				RaisePropertyChanged(nameof(WantsReceiveItem));
			}
		}

		private IFocusable focusedElement;

		/// <summary>
		/// FocusedCell is synced only when the value changes. Null clears it, and a cell becomes
		/// it. Any other focusable leaves FocusedCell as it was. PropertyChanged is raised even
		/// when nothing changed.
		/// </summary>
		public IFocusable FocusedElement
		{
			get => focusedElement;
			set
			{
				if (focusedElement != value)
				{
					focusedElement = value;

					switch (value)
					{
						case null:
							FocusedCell = null;
							break;
						case StatsTableCellViewModel _:
							FocusedCell = (StatsTableCellViewModel) value;
							break;
					}
				}

				RaisePropertyChanged(nameof(FocusedElement));
			}
		}

		private StatsTableCellViewModel focusedCell;

		/// <summary>
		/// Setting the cell also sets FocusedStatsTable to that cell's parent table, or to null
		/// when the cell is null.
		/// </summary>
		public StatsTableCellViewModel FocusedCell
		{
			get => focusedCell;
			set
			{
				focusedCell = value;
				if (value != null)
					FocusedStatsTable = value.ParentTable;
				else
					FocusedStatsTable = null;
				RaisePropertyChanged(nameof(FocusedCell));
			}
		}

		private bool isSelected;

		/// <summary>
		/// Selected and Unselected fire only on a real change, but PropertyChanged is raised on
		/// every set.
		/// </summary>
		public bool IsSelected
		{
			get => isSelected;
			set
			{
				if (isSelected != value)
				{
					isSelected = value;
					if(value)
						Selected?.Invoke(this);
					else
						Unselected?.Invoke(this);
				}

				RaisePropertyChanged(nameof(IsSelected));
			}
		}

		/// <summary>
		/// Focus is the same flag as selection, so focusing the page also raises Selected.
		/// </summary>
		public bool IsFocused
		{
			get => IsSelected;
			set => IsSelected = value;
		}

		private bool isHeaderInEditMode;

		public bool IsHeaderInEditMode
		{
			get => isHeaderInEditMode;
			set
			{
				isHeaderInEditMode = value;
				RaisePropertyChanged(nameof(IsHeaderInEditMode));
			}
		}

		private AddTableDialogViewModel addTableDialog;

		public AddTableDialogViewModel AddTableDialog
		{
			get => addTableDialog;
			set
			{
				addTableDialog = value;
				RaisePropertyChanged(nameof(AddTableDialog));
			}
		}

		private Point contextMenuOpenPoint;

		public Point ContextMenuOpenPoint
		{
			get => contextMenuOpenPoint;
			set
			{
				contextMenuOpenPoint = value;
				RaisePropertyChanged(nameof(ContextMenuOpenPoint));
			}
		}
		
		private bool isItemsCollectionEmpty;

		public bool IsItemsCollectionEmpty
		{
			get => isItemsCollectionEmpty;
			set
			{
				isItemsCollectionEmpty = value;
				RaisePropertyChanged(nameof(IsItemsCollectionEmpty));
			}
		}

		/// <summary>
		/// Found by walking the parent tree on every access, so it follows the current parent
		/// chain. It can be null, and RemoveItem allows for that.
		/// </summary>
		public EditorViewModel Editor => ViewModelTreeHelper.FindParent<EditorViewModel>(this);

		public RelayCommand<Point> AddNotesContainerCommands { get; set; }
		
		public RelayCommand<Point> AddPreflopDiagramCommand { get; set; }

		public RelayCommand<Point> AddHandsContainerCommand { get; set; }

		public RelayCommand<Point> AddTabsCommand { get; set; }
		
		public RelayCommand<CreateTableCommandParameter> CreateTableCommand { get; set; }

		public RelayCommand<CreateTableCommandParameter> CreateTableInCenterCommand { get; set; }

		public RelayCommand AddTabsInCenterCommand { get; set; }

		public RelayCommand AddNotesContainerInCenterCommand { get; set; }

		public RelayCommand AddPreflopDiagramInCenterCommand { get; set; }

		public RelayCommand AddHandsContainerInCenterCommand { get; set; }

		public RelayCommand<StatPageItemViewModel> DeleteItemCommand { get; set; }
		public ICommand							   DeleleSelectedItemsCommand		{ get; set; }
		public ICommand							   CopySelectedItemsCommand			{ get; set; }
		public RelayCommand						   MassApplyDisplayOptionsCommand	{ get; set; }
		public RelayCommand						   MassReplaceDisplayOptionsCommand { get; set; }
		public ICommand							   CopyPageCommand					{ get; set; }
		public RelayCommand<Point>				   PasteCommand						{ get; set; }

		/// <summary>
		/// A new command is created on each read.
		/// </summary>
		public ICommand RenameCommand =>
			new RelayCommand(() => IsHeaderInEditMode = true);

		/// <summary>
		/// A new command is created on each read, with CanExecuteMassCloneCommand as its guard.
		/// </summary>
		public ICommand MassCloneCommand => new RelayCommand(MassCloneCommandExecute, CanExecuteMassCloneCommand);

		/// <summary>
		/// Each point-based command puts the new item's top-left at the given point, clears the
		/// selection first and selects the new item. Each centred variant shifts VisibleAreaCenter
		/// by half the item size. For example, tabs are 800x600, so a centre of (1000, 700) gives a
		/// top-left of (600, 400).
		/// </summary>
		private void InitCommands()
		{
			AddTabsCommand = new RelayCommand<Point>(p =>
				UnselectAllAndAddItem(new StatPageItemViewModel(new StatPageItem() {Bounds = new Rect(p.X, p.Y, 800, 600)},
					CreateTabs(), UndoRedoManager, this)).IsSelected = true);

			AddTabsInCenterCommand = new RelayCommand(() => AddTabsCommand.Execute(
				VisibleAreaCenter.Shift(-800 / 2.0, -600 / 2.0)));

			AddNotesContainerCommands = new RelayCommand<Point>(p =>
				UnselectAllAndAddItem(new StatPageItemViewModel(
					new StatPageItem() {Bounds = new Rect(p.X, p.Y, 400, 300)},
					new NotesContainerViewModel(new NotesContainer(), null), UndoRedoManager, this)).IsSelected = true);
			
			AddNotesContainerInCenterCommand = new RelayCommand(() => AddNotesContainerCommands.Execute(
				VisibleAreaCenter.Shift(-400 / 2.0, -300 / 2.0)));

			// Width and height are NaN, so the table's bounds carry no fixed size. The centred
			// variant below estimates a size only to find the top-left.
			CreateTableCommand = new RelayCommand<CreateTableCommandParameter>(p =>
				UnselectAllAndAddItem(new StatsTablePageItemViewModel(new StatPageItem
				{
					Bounds = new Rect(p.Point.X, p.Point.Y, double.NaN, double.NaN)
				}, new StatsTableViewModel(new StatsTable(p.TableSize.Columns, p.TableSize.Rows), UndoRedoManager),
					UndoRedoManager, this)).IsSelected = true);

			CreateTableInCenterCommand = new RelayCommand<CreateTableCommandParameter>(p =>
			{
				// For example, if the estimate is 300x120 with the centre at (500, 400), the table
				// starts at (350, 340).
				var tableSize = StatsTableViewModel.GetEstimatedTableSize(p.TableSize.Columns, p.TableSize.Rows);
				var point     = VisibleAreaCenter.Shift(-tableSize.Width / 2.0, -tableSize.Height / 2.0);
				CreateTableCommand.Execute(new CreateTableCommandParameter(point.X, point.Y, p.TableSize.Columns,
					p.TableSize.Rows));
			});
			
			
			// The size comes from the config's LastCreatedDiagramSizeId. The centred variant
			// shifts both axes by half that size's Edge, so the diagram is treated as square.
			AddPreflopDiagramCommand		= new RelayCommand<Point>(
				p => UnselectAllAndAddItem(new PreflopDiagramPageItemViewModel(
						new StatPageItem {Bounds = new Rect(p.X, p.Y, double.NaN, double.NaN)},
						new PreflopDiagramViewModel(new PreflopDiagramOptions
						{
							SizeId = ConfigPreflopDiagram.I.LastCreatedDiagramSizeId
						}, null, UndoRedoManager), UndoRedoManager, this))
					.IsSelected = true);

			AddPreflopDiagramInCenterCommand = new RelayCommand(() => AddPreflopDiagramCommand.Execute(
				VisibleAreaCenter.Shift(
					-PreflopDiagramAllowedSizes.GetPreflopDiagramSize(ConfigPreflopDiagram.I.LastCreatedDiagramSizeId).Edge / 2.0,
					-PreflopDiagramAllowedSizes.GetPreflopDiagramSize(ConfigPreflopDiagram.I.LastCreatedDiagramSizeId).Edge / 2.0)));
			
			AddHandsContainerCommand = new RelayCommand<Point>(p =>
				UnselectAllAndAddItem(new StatPageItemViewModel(new StatPageItem {Bounds = new Rect(p.X, p.Y, 600, 600)},
						new HandsContainerViewModel(new HandsContainer(), UndoRedoManager, null), UndoRedoManager, this))
					.IsSelected = true);

			AddHandsContainerInCenterCommand = new RelayCommand(() => AddHandsContainerCommand.Execute(
				VisibleAreaCenter.Shift(-600 / 2.0, -600 / 2.0)));

			// Enabled only for a non-null item while at most one page item is selected. Larger
			// selections go through DeleleSelectedItemsCommand.
			DeleteItemCommand = new RelayCommand<StatPageItemViewModel>(RemoveItem,
				item => item != null && StatPageItems.Count(x => x.IsSelected) <= 1);

			DeleleSelectedItemsCommand = new RelayCommand(DeleleSelectedItemsExecute, CanExecuteDeleleSelectedItemsCommand);
			// Copy stores the list of selected top-level items in Buffer. Paste is enabled only
			// when Buffer holds a list of that type, so a page stored by CopyPageCommand does not
			// enable PasteCommand here.
			CopySelectedItemsCommand = new RelayCommand(() => Buffer.SetData(StatPageItems.Where(x => x.IsSelected).ToList()), () => StatPageItems.Any(x => x.IsSelected));
			MassApplyDisplayOptionsCommand = new RelayCommand(MassApplyDisplayOptionsCommandExecute, HasMultipleSelection);
			MassReplaceDisplayOptionsCommand = new RelayCommand(MassReplaceDisplayOptionsCommandExecute, HasMultipleSelection);
			CopyPageCommand = new RelayCommand(() => Buffer.SetData(this));
			PasteCommand = new RelayCommand<Point>(PasteCommandExecute, a => Buffer.HasData<List<StatPageItemViewModel>>());
		}

		private bool CanExecuteDeleleSelectedItemsCommand()
		{
			// Enabled per CountAtLeast(2, …) over the selected page items, which complements the
			// single-item DeleteItemCommand guard.
			return StatPageItems.CountAtLeast(2, x => x.IsSelected);
		}

		/// <summary>
		/// Runs as one undo transaction. It removes every selected item across the whole tree,
		/// nested tab pages included, each through its owning page. It then clears the selected
		/// cells of every table still present.
		/// </summary>
		private void DeleleSelectedItemsExecute()
		{
			using (UndoTransaction transaction =
				new UndoTransaction(UndoRedoManager, "StatPageViewModel.DeleteSelectedItemsExecute"))
			{
				// ToList takes a snapshot first, because RemoveItem changes the collections that
				// GetAllItems enumerates.
				GetAllItems().Where(x => x.IsSelected).ToList().ForEach(x =>
					ViewModelTreeHelper.FindParent<StatPageViewModel>(x).RemoveItem(x));
				GetAllItems().Select(x => x.Content).OfType<StatsTableViewModel>().ForEach(x =>
					x.ClearCells(x.SelectedCells));
			}
		}

		/// <summary>
		/// Each buffered item goes through a model round trip and CloneByProto, so the pasted copy
		/// does not share state with the buffer. Every copy gets the same top-left point, so
		/// several pasted items land on top of each other. Existing selection is kept and each copy
		/// is added to it.
		/// </summary>
		private void PasteCommandExecute(Point point)
		{
			List<StatPageItemViewModel> items = Buffer.GetData<List<StatPageItemViewModel>>();
			if(items == null)
				return;
			using (UndoTransaction transaction = new UndoTransaction(UndoRedoManager, "Paste Items"))
			{
				foreach (StatPageItemViewModel item in items)
				{
					StatPageItemViewModel copy = StatPageItemViewModelFactory.GetViewModel(item.GetModel().CloneByProto(), UndoRedoManager, this);
					copy.Bounds.X = point.X;
					copy.Bounds.Y = point.Y;
					AddItem(copy).IsSelected = true;
				}
			}
		}

		/// <summary>
		/// Each selected options holder gets its current options passed through ReplaceOptions with
		/// the defaults, then a clone is set back. Tables whose cells were touched are collected
		/// once each. Their markers are refreshed after the transaction closes.
		/// </summary>
		private void MassReplaceDisplayOptionsCommandExecute()
		{
			DisplayOptions displayOptions = DefaultDisplayOptionsProvider.DisplayOptions.GetModel();
			List<StatsTableViewModel> statsTables = new List<StatsTableViewModel>();
			using (UndoTransaction transaction =
				new UndoTransaction(UndoRedoManager, "Mass replace display options"))
			{
				foreach (IHasDisplayOptionsViewModel x in GetSelectedDisplayOptionsProviders())
				{
					if (x is StatsTableCellViewModel)
						statsTables.AddIfNotContains(((StatsTableCellViewModel) x).ParentTable);
					x.DisplayOptions.SetModel(x.DisplayOptions.GetModel()
						.ReplaceOptions(displayOptions).CloneByProto(), UndoRedoManager, new ObjectCopierProto());
				}
			}

			statsTables.ForEach(x => x.UpdateDisplayOptionsMarkerOnSelection());
		}

		/// <summary>
		/// Each selected options holder gets its own clone of the default options, so no two
		/// targets share one instance.
		/// </summary>
		private void MassApplyDisplayOptionsCommandExecute()
		{
			DisplayOptions displayOptions = DefaultDisplayOptionsProvider.DisplayOptions.GetModel();
			List<StatsTableViewModel> statsTables = new List<StatsTableViewModel>();
			using (UndoTransaction transaction =
				new UndoTransaction(UndoRedoManager, "Mass apply display options"))
			{
				foreach (IHasDisplayOptionsViewModel x in GetSelectedDisplayOptionsProviders())
				{
					if(x is StatsTableCellViewModel)
						statsTables.AddIfNotContains(((StatsTableCellViewModel)x).ParentTable);
					x.DisplayOptions.SetModel(displayOptions.CloneByProto(), UndoRedoManager, new ObjectCopierProto());
				}
			}

			statsTables.ForEach(x => x.UpdateDisplayOptionsMarkerOnSelection());
		}

		/// <summary>
		/// Enabled when any selected page item's content is a filter container or is itself
		/// mass-cloneable.
		/// </summary>
		private bool CanExecuteMassCloneCommand()
		{
			return StatPageItems.Any(statPageItem => statPageItem.IsSelected &&
				                                  (
					                                  statPageItem.Content is IFilterContainer ||
					                                  statPageItem.Content is IMassCloneable)
				);
		}

		/// <summary>
		/// The dialog receives the distinct filter ids from the selected items' contents and from
		/// the cell contents of selected tables. A null result means nothing is cloned.
		/// </summary>
		private void MassCloneCommandExecute()
		{
			MassCloneDialogResult dialogResult = Workflow.Get<IMassCloneDialogService>().ShowDialog(StatPageItems.Where(x => x.IsSelected).Select(x => x.Content)
				.OfType<IFilterContainer>().Select(x => x.FilterId).Union(StatPageItems.Where(x => x.IsSelected)
				.Select(x => x.Content).OfType<StatsTableViewModel>().SelectMany(x => x.Cells).Select(x => x.Content)
				.OfType<IFilterContainer>().Select(x => x.FilterId)).Distinct().ToList());

			if (dialogResult == null)
				return;
			MassCloneHelper		   massCloneHelper = new MassCloneHelper();
			List<StatPageItemViewModel> dublicats          = new List<StatPageItemViewModel>();
			// Clones are gathered in a separate list first, because adding them while looping over
			// StatPageItems would change the collection being enumerated. Each AddItem then pushes
			// its own undo entry.
			foreach (StatPageItemViewModel item in StatPageItems)
				if (item.IsSelected)
					dublicats.Add(
						item.MassClone(dialogResult, this, massCloneHelper).Cast<StatPageItemViewModel>());
			dublicats.ForEach(x => AddItem(x));
		}

		/// <summary>
		/// Returns this page's items plus, recursively, the items of each popup's currently
		/// selected tab only. Union drops any repeats.
		/// </summary>
		public IEnumerable<StatPageItemViewModel> GetAllItems()
		{
			return StatPageItems.Union(StatPageItems.Select(x => x.Content).OfType<PopupViewModel>()
				.Select(x => x.SelectedStatPage).NotNull().SelectMany(x => x.GetAllItems()));
		}

		/// <summary>
		/// Creates a popup with exactly one page, titled "new tab", parented to this page.
		/// </summary>
		public PopupViewModel CreateTabs()
		{
			return new PopupViewModel(new Popup()
			{
				StatPages = new List<StatPage>()
				{
					new StatPage()
					{
						Title = "new tab"
					}
				}
			}, this);
		}

		/// <summary>
		/// Filters the shared selection, both items and cells, down to entries that expose display
		/// options.
		/// </summary>
		public IEnumerable<IHasDisplayOptionsViewModel> GetSelectedDisplayOptionsProviders() =>
			selectedItems.OfType<IHasDisplayOptionsViewModel>();

		/// <summary>
		/// UnselectAll clears the selection from the root page down before the item is appended.
		/// </summary>
		public StatPageItemViewModel UnselectAllAndAddItem(StatPageItemViewModel item, bool pushUndo = true)
		{
			UnselectAll();
			return AddItem(item, pushUndo);
		}

		/// <summary>
		/// Appends at the end by inserting at the current count.
		/// </summary>
		public StatPageItemViewModel AddItem(StatPageItemViewModel item, bool pushUndo = true)
		{
			return InsertItem(item, StatPageItems.Count, pushUndo);
		}

		/// <summary>
		/// The undo entry, a RemoveItem, is pushed before the insert. pushUndo is false only when
		/// the caller does not want an entry, as in SetModel. Table items also subscribe to their
		/// table's cell-focus events, so a cell gaining or losing focus reaches this page.
		/// </summary>
		public StatPageItemViewModel InsertItem(StatPageItemViewModel item, int index, bool pushUndo = true)
		{
			void Do()
			{
				StatPageItems.Insert(index, item);
				item.Selected += OnStatPageItemSelected;

				item.Unselected += OnStatPageItemUnselected;
				if (item is StatsTablePageItemViewModel)
				{
					((StatsTablePageItemViewModel) item).Content.Cast<StatsTableViewModel>().GotFocusedCell +=
						OnStatsTableGotFocusedCell;
					((StatsTablePageItemViewModel) item).Content.Cast<StatsTableViewModel>().LostFocusedCell +=
						OnStatsTableLostFocusedCell;
					
				}
			}

			if (pushUndo)
			{
				UndoRedoManager.Push(x => x.RemoveItem(item), this, "");
			}
			Do();
			item.Parent = this;
			return item;
		}

		/// <summary>
		/// Does nothing, and records no undo, when the item is not on this page. The index is
		/// captured so undo reinserts at the same position. The handlers InsertItem added are
		/// removed, so the detached item no longer calls back here.
		/// </summary>
		public void RemoveItem(StatPageItemViewModel item)
		{
			int index = StatPageItems.IndexOf(item);
			if (index == -1)
				return;
			UndoRedoManager.Push(x => x.InsertItem(item, index), this, "");
			StatPageItems.RemoveAt(index);
			item.Selected   -= OnStatPageItemSelected;
			item.Unselected -= OnStatPageItemUnselected;
			if (item is StatsTablePageItemViewModel)
			{
				((StatsTablePageItemViewModel)item).Content.Cast<StatsTableViewModel>().GotFocusedCell -= OnStatsTableGotFocusedCell;
				((StatsTablePageItemViewModel)item).Content.Cast<StatsTableViewModel>().LostFocusedCell -= OnStatsTableLostFocusedCell;
			}
			Editor?.OnStatPageItemRemoved(item);
		}

		/// <summary>
		/// Counts selected page items, then selected cells across this page's tables. For example,
		/// 0 items and 3 cells gives true, while 1 item and 1 cell reaches the sum check, 2 &gt; 1,
		/// and also gives true. Zero or one in total gives false.
		/// </summary>
		public bool HasMultipleSelection()
		{
			int pagesCount, tableCellsCount;
			pagesCount      = StatPageItems.Count(x => x.IsSelected);
			if (pagesCount > 1)
				return true;
			tableCellsCount = StatPageItems.OfType<StatsTablePageItemViewModel>().SelectMany(x => x.Content.Cast<StatsTableViewModel>().SelectedCells).Count();
			if (tableCellsCount > 1)
				return true;
			if (pagesCount + tableCellsCount <= 1)
				return false;

			return true;
		}

		/// <summary>
		/// Accepts a drag only when the payload carries a page item.
		/// </summary>
		public bool OnDragOver(DragInfo obj)
		{
			return obj.GetData<StatPageItemViewModel>() != null;
		}

		/// <summary>
		/// Moves the dropped item's top-left to the drop point, reparents it, appends it with an
		/// undo entry and selects it without clearing other selections.
		/// </summary>
		public void Receive(DragInfo dragData)
		{
			StatPageItemViewModel item = dragData.GetData<StatPageItemViewModel>();
			if (item != null)
			{
				item.Bounds.X = dragData.DropPoint.X;
				item.Bounds.Y = dragData.DropPoint.Y;
				item.Parent   = this;
				AddItem(item).IsSelected = true;
			}
		}

		/// <summary>
		/// True when this page is a tab of a popup that is hosted inside another page's item. It
		/// assumes Parent is a PopupViewModel.
		/// </summary>
		public bool IsInnerStatPage => Parent.Cast<PopupViewModel>().Parent is StatPageItemViewModel;
		
		/// <summary>
		/// Nested pages return early. With no modifier, a left click on anything other than the
		/// focused element resets focus and selection to the source and makes a clicked cell the
		/// range anchor. Clicking the focused element again changes nothing.
		/// </summary>
		public void OnSelectionInitiated(SelectionInitiatedArgs e)
		{
			if (IsInnerStatPage)
				return;

			ignoreFocusEvents = true;
			if (!e.IsControlPressed && !e.IsShiftPressed)
			{
				if (e.Source != FocusedElement)
				{
					if (!e.IsRightButtonPressed)
					{
						DropFocus();
						UnselectAll();
						Select(e.Source);
						if (e.Source is IFocusable)
						{
							SetFocus((IFocusable)e.Source);
						}

						if (e.Source is StatsTableCellViewModel)
							lastSelectedCell = (StatsTableCellViewModel) e.Source;
					}
					else
					{
						// A right click resets to the clicked cell only when its table has at most
						// one selected cell, so right-clicking inside a multi-cell selection
						// leaves that selection intact.
						if (e.Source is StatsTableCellViewModel cell)
						{
							if (cell.ParentTable.SelectedCells.Count <= 1)
							{
								DropFocus();
								UnselectAll();
								Select(cell);
								SetFocus(cell);
							}
						}
					}
				}
			}
			else if (!e.IsControlPressed && e.Source is StatsTableCellViewModel &&
			         (selectedItems.Count <= 0 || selectedItems.LastOrDefault() is StatsTableCellViewModel))
			{
				// Shift without Ctrl on a cell, when the selection is empty or ends in a cell,
				// selects the rectangle between the anchor and the clicked cell, but only within
				// one table. For example, an anchor at column 1, row 3 and a click at column 4,
				// row 0 select columns 1–4 by rows 0–3, which is 16 cells. An anchor in another
				// table, or none at all, just clears.
				StatsTableCellViewModel lastSelectedTableCell = lastSelectedCell,
				                        selectedCell          = e.Source as StatsTableCellViewModel;
				UnselectAll();
				DropFocus();
				if (lastSelectedTableCell != null && lastSelectedTableCell.ParentTable == selectedCell.ParentTable)
				{
					int minColumn = Math.Min(lastSelectedTableCell.Column, selectedCell.Column);
					int minRow    = Math.Min(lastSelectedTableCell.Row, selectedCell.Row);
					int maxColumn = Math.Max(lastSelectedTableCell.Column, selectedCell.Column);
					int maxRow    = Math.Max(lastSelectedTableCell.Row, selectedCell.Row);
					selectedCell.ParentTable.GetCells(minColumn, minRow, maxColumn, maxRow).ForEach(x => Select(x));
				}


				selectedCell.ParentTable.UpdateSelectionBorders();
				FocusedStatsTable = selectedCell.ParentTable;
			}
			else
			{
				// Ctrl or other modifier combinations turn the current focus into a plain
				// selection, then toggle the clicked element. A newly selected cell becomes the
				// range anchor.
				ISelectable focused = FocusedElement as ISelectable;
				DropFocus();
				if (focused != null)
				{
					Select(focused);
					if (focused is StatsTableCellViewModel)
						((StatsTableCellViewModel) focused).ParentTable.UpdateSelectionBorders();
				}

				if (e.Source.IsSelected)
				{
					Unselect(e.Source);
				}
				else
				{
					Select(e.Source);
					if (e.Source is StatsTableCellViewModel)
						lastSelectedCell = (StatsTableCellViewModel) e.Source;
				}

				if (e.Source is StatsTableCellViewModel sourceCell)
				{
					sourceCell.ParentTable.UpdateSelectionBorders();
					FocusedStatsTable = sourceCell.ParentTable;
				}
			}

			// The flag is reset here, so item and table callbacks update selectedItems again from
			// now on.
			e.Handled         = true;
			ignoreFocusEvents = false;
		}

		/// <summary>
		/// Ignored on nested pages. On a focused cell it opens an editor for each entity type the
		/// content holds, then puts text content into edit mode.
		/// </summary>
		public void OnDoubleClick()
		{
			if (Parent.Cast<PopupViewModel>().Parent is StatPageItemViewModel)
				return;
			var cell = FocusedElement as StatsTableCellViewModel;
			if (cell == null)
				return;
			
			ShowEntityEditor<Filter>(cell);
			ShowEntityEditor<Badge>(cell);
			ShowEntityEditor<ExpressionStat>(cell);

			var textContent = cell.Content as TextCellContentViewModel;
			if (textContent == null)
				return;
			textContent.IsInEditMode = true;
		}

		private void ShowEntityEditor<T>(StatsTableCellViewModel cell) where T : MultiEntity
		{
			// Content that does not contain T gives 0. A zero or invalid id opens nothing.
			int entityId = (cell.Content as IMultiEntityContainer<T>)?.EntityId ?? 0;
			if (entityId != 0 && MultyEntityExtensions.IsValidEntityId<T>(entityId))
				Workflow.Get<IMultiEntityEditorService<T>>().ShowEditor(MultyEntityExtensions.GetEntity<T>(entityId));
		}

		public IEnumerable<object> GetChildren()
		{
			return StatPageItems;
		}

		public void AddTable(int columns, int rows)
		{
			// The table is placed at the point where the context menu was opened.
			CreateTableCommand.Execute(new CreateTableCommandParameter(ContextMenuOpenPoint.X, ContextMenuOpenPoint.Y,
				columns, rows));
		}

		/// <summary>
		/// Only tables that are direct items of this page are searched, not tables on nested tabs.
		/// </summary>
		public IEnumerable<StatsTableCellViewModel> GetSelectedCells()
		{
			return StatPageItems
				.OfType<StatsTablePageItemViewModel>().Select(x => x.Content).OfType<StatsTableViewModel>()
				.SelectMany(x => x.SelectedCells);
		}

		public IEnumerable<StatsTableViewModel> GetStatsTables()
		{
			// Cast, unlike OfType, throws if a table item's content is not a StatsTableViewModel.
			return StatPageItems.OfType<StatsTablePageItemViewModel>().Select(x => x.Content).Cast<StatsTableViewModel>();
		}

		public IEnumerable<IFilterContainer> GetAllFilterContainers()
		{
			// Combines the direct item contents, the cell contents of tables, and, recursively,
			// the containers of nested popups, with Union removing repeats.
			IEnumerable<ViewModelBase> objects = StatPageItems.Select(x => x.Content);
			return objects.OfType<IFilterContainer>()
				.Union(objects.OfType<StatsTableViewModel>().SelectMany(x => x.Cells).Select(x => x.Content)
					.OfType<IFilterContainer>())
				.Union(objects.OfType<PopupViewModel>().SelectMany(x => x.GetAllFilterContainers()));
		}

		private void OnStatPageItemSelected(StatPageItemViewModel obj)
		{
			// Also remembers the last selected table and item for bindings. These are updated even
			// while ignoreFocusEvents is set, and only the selectedItems update is suppressed.
			if (obj.Content is StatsTableViewModel)
			{
				SelectedStatsTable = obj.Content as StatsTableViewModel;
			}

			SelectedStatPageItem = obj;

			if (!ignoreFocusEvents)
				selectedItems.AddIfNotContains(obj);
		}

		private void OnStatPageItemUnselected(StatPageItemViewModel obj)
		{
			// Clears SelectedStatPageItem only if it is this item, so unselecting some other item
			// leaves it alone.
			if (SelectedStatPageItem == obj)
			{
				SelectedStatPageItem = null;
			}

			if (!ignoreFocusEvents)
				selectedItems.RemoveAll(x => x == obj);
		}

		private void OnStatsTableLostFocusedCell(StatsTableCellViewModel cell)
		{
			// Clears focus only when it still points at the cell that lost it.
			if (FocusedCell == cell)
			{
				FocusedCell = null;
			}

			if (FocusedElement == cell)
			{
				FocusedElement = null;
			}
		}

		private void OnStatsTableGotFocusedCell(StatsTableCellViewModel cell)
		{
			// During OnSelectionInitiated focus is handled there, so this handler stays out.
			// Otherwise the cell becomes the only selection and the focused element.
			if (ignoreFocusEvents)
				return;
			UnselectAll();
			DropFocus();
			selectedItems.Add(cell);
			cell.IsSelected = true;
			FocusedElement  = cell;
		}

		private void OnStatPageItemCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Reset on every change from the current count.
			IsItemsCollectionEmpty = StatPageItems.Count == 0;
		}
		
		private void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// One entry becomes the provider. With two or more entries, the shared default
			// provider is used only when CountAtLeast(2, …) holds for options holders, and
			// otherwise the provider is null. For example, two selected cells with options show
			// the defaults.
			if (selectedItems.Count == 1)
				SelectedPropertiesProvider = selectedItems[0];
			else if (selectedItems.Count <= 0 || !selectedItems.CountAtLeast(2, x => x is IHasDisplayOptionsViewModel))
				SelectedPropertiesProvider = null;
			else
				SelectedPropertiesProvider = DefaultDisplayOptionsProvider;
		}

		private void DropFocus()
		{
			// The old element's flag is cleared before the reference is dropped.
			if (this.FocusedElement != null)
				this.FocusedElement.IsFocused = false;
			this.FocusedElement = null;
		}

		private void SetFocus(IFocusable item)
		{
			item.IsFocused = true;
			this.FocusedElement   = item;
		}

		private void UnselectAll()
		{
			// Goes to the root page, so a click inside a nested tab clears selection across the
			// whole tree.
			StatPageViewModel parent = ViewModelTreeHelper.FindRootParent<StatPageViewModel>(this);
			parent?.UnselectAllAndChilds();
		}

		public void UnselectAllAndChilds()
		{
			// ToList takes a snapshot because clearing IsSelected can run
			// OnStatPageItemUnselected, which removes entries from selectedItems. It then recurses
			// into selected pages of nested popups.
			selectedItems.ToList().ForEach(x => x.IsSelected = false);
			selectedItems.Clear();
			StatPageItems.Select(x => x.Content).OfType<PopupViewModel>().SelectMany(x => x.StatPages)
				.Where(x => x.IsSelected).ForEach(x => x.UnselectAllAndChilds());
		}

		private void Select(ISelectable item)
		{
			item.IsSelected = true;
			this.selectedItems.AddIfNotContains(item);
		}

		private void Unselect(ISelectable item)
		{
			item.IsSelected = false;
			this.selectedItems.RemoveIfExists(item);
		}

		public IEnumerable<int> GetFilterIds()
		{
			// Combines the single filter id of each direct content with the ids from any content
			// holding several, with Union removing repeats.
			return StatPageItems.Select(x => x.Content).OfType<IFilterContainer>().Select(x => x.FilterId)
				.Union(StatPageItems.Select(x => x.Content).OfType<IMultipleFiltersContainer>()
					.SelectMany(x => x.GetFilterIds()));
		}

		/// <summary>
		/// Builds a new page with the same title and the same manager, then clones each item into
		/// it in order, with an undo entry per add.
		/// </summary>
		public ViewModelBase MassClone(MassCloneDialogResult dialogResult, object parent, MassCloneHelper massCloneHelper)
		{
			StatPageViewModel newStatPage =
				new StatPageViewModel(new StatPage {Title = Title}, UndoRedoManager, parent);
			StatPageItems.ForEach(x =>
				newStatPage.AddItem(x.MassClone(dialogResult, newStatPage, massCloneHelper).Cast<StatPageItemViewModel>()));
			return newStatPage;
		}

		public void OnEmptySpaceClick()
		{
			UnselectAll();
			// Clears the selection tree-wide, then reports this page to the editor as the selected
			// item.
			Editor.OnItemInWorkingAreaSelected(this);
		}

		public override string ToString()
		{
			return Title;
		}

		/// <summary>
		/// With neither Ctrl nor Alt as the exact modifier, a text key or Return acts on a focused
		/// text cell. Return enters edit mode, and another key seeds EditableCharBuf, upper case
		/// only when Shift alone is held, so Shift+A gives "A" and A gives "a". Delete on a
		/// non-nested page deletes the selection. Returns true only when it acted.
		/// </summary>
		public bool OnKeyPressed(KeyEventArgs e)
		{
			if (Keyboard.Modifiers != ModifierKeys.Control && Keyboard.Modifiers != ModifierKeys.Alt &&
			    (e.Key.IsText() || e.Key == Key.Return))
			{
				var cell = FocusedElement as StatsTableCellViewModel;
				if (cell == null)
				{
					// Without a focused cell, only Delete is handled here, and only on a
					// non-nested page.
					if (IsInnerStatPage || e.Key != Key.Delete)
						return false;
					DeleleSelectedItemsCommand.Execute(null);
					return true;
				}

				var textContent = cell.Content as TextCellContentViewModel;
				if (textContent == null)
				{
					// A focused cell whose content is not text falls back to the same Delete-only
					// rule.
					if (IsInnerStatPage || e.Key != Key.Delete)
						return false;
					DeleleSelectedItemsCommand.Execute(null);
					return true;
				}
				
				if (e.Key == Key.Return)
				{
					textContent.IsInEditMode = true;
					return true;
				}
				
				textContent.EditableCharBuf = Keyboard.Modifiers == ModifierKeys.Shift
					? e.Key.ToChar().ToString().ToUpper()
					: e.Key.ToChar().ToString().ToUpper().ToLower();
				textContent.IsInEditMode = true;
				return true;
			}
			
			// Keys outside the text/Return case, or pressed with an exact Ctrl or Alt modifier,
			// reach only the Delete check.
			if (IsInnerStatPage || e.Key != Key.Delete)
				return false;
			DeleleSelectedItemsCommand.Execute(null);
			return true;
		}

		/// <summary>
		/// One instance is shared by every page. Its options are the source for mass apply and
		/// replace, and it is the properties provider when several options holders are selected.
		/// </summary>
		public static DefaultDisplayOptionsProvider DefaultDisplayOptionsProvider =
			new DefaultDisplayOptionsProvider();
	}
}
