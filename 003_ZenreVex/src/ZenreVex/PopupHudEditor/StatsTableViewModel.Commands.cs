/*
 * Wires the stats table editor's commands to handlers that fill, copy, cut, paste and restyle
 * cells, and that add or delete rows and columns. InitCommands must run before the command
 * properties are read, because it assigns each command its execute method and its can-execute
 * check. Several checks allow action only on a non-null cell whose text is blank. Content handlers
 * build a model object, wrap it in a cell-content view model and hand it to the cell's SetContent:
 * some first take an entity from a search dialog and stop when it returns null, others create a
 * new entity through a factory and open its editor. Paste and style paste run inside an undo
 * transaction, and a pending cut is completed at paste time by clearing the source cells.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common;
using Common.ObjectCopier;
using ZenreVex.Model;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Common;


namespace ZenreVex.PopupHudEditor
{
	public partial class StatsTableViewModel : ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>, IActualSizeObserver, IMultipleFiltersContainer, IMassCloneable, IKeyboardScope
	{
		public RelayCommand<StatsTableCellViewModel> InsertFilterCommand
		{
			get { return insertFilterCommand; }
			set { insertFilterCommand = value; }
		}

		public RelayCommand<StatsTableCellViewModel> InsertBadgeCommand
		{
			get { return insertBadgeCommand; }
			set { insertBadgeCommand = value; }
		}

		public RelayCommand<StatsTableCellViewModel> InsertExpressionStatCommand
		{
			get { return insertExpressionStatCommand; }
			set { insertExpressionStatCommand = value; }
		}

		public RelayCommand<StatsTableCellViewModel> CloneCommand
		{
			get { return cloneCommand; }
			set { cloneCommand = value; }
		}

		public RelayCommand<StatsTableCellViewModel> CloneAndReplaceCommand
		{
			get { return cloneAndReplaceCommand; }
			set { cloneAndReplaceCommand = value; }
		}

		public RelayCommand<StatsTableCellViewModel> EditCommand
		{
			get { return editCommand; }
			set { editCommand = value; }
		}

		public ICommand AddPostflopDiagramCommand
		{
			get { return addPostflopDiagramCommand; }
			set { addPostflopDiagramCommand = value; }
		}

		public RelayCommand<StatsTableCellViewModel> AddNotesIconCommand
		{
			get { return addNotesIconCommand; }
			set { addNotesIconCommand = value; }
		}

		public RelayCommand<StatsTableCellViewModel> AddNicknameCommand
		{
			get { return addNicknameCommand; }
			set { addNicknameCommand = value; }
		}

		public RelayCommand<StatsTableCellViewModel> AddCashWinRateCommand
		{
			get { return addCashWinRateCommand; }
			set { addCashWinRateCommand = value; }
		}

		public RelayCommand<StatsTableCellViewModel> AddHandsCounterCommand
		{
			get { return addHandsCounterCommand; }
			set { addHandsCounterCommand = value; }
		}

		/// <summary>
		/// A new RelayCommand is built on every read of this property, so each binding that reads
		/// it gets its own instance.
		/// </summary>
		public ICommand MassCloneCommand => new RelayCommand(MassCloneExecute, CanMassCloneExecute);

		private void InitCommands()
		{
			CloneAndReplaceCommand = new RelayCommand<StatsTableCellViewModel>(observation => { }, observation => false);
			// Notes icon, nickname and cash win-rate content need no chosen entity, so each is
			// built from a fresh, empty model and set straight away.
			AddNotesIconCommand = new RelayCommand<StatsTableCellViewModel>(cell => cell.SetContent(new NotesIconCellContentViewModel(new NotesIconCellContent(), true, cell)));
			AddNicknameCommand = new RelayCommand<StatsTableCellViewModel>(cell => cell.SetContent(new NicknameCellContentViewModel(new NicknameCellContent(), UndoRedoManager, cell)));
			AddCashWinRateCommand = new RelayCommand<StatsTableCellViewModel>(cell => cell.SetContent(new CashWinRateContentViewModel(new CashWinRateCellContent(), UndoRedoManager, cell)));
			// Enabled only for a non-null cell whose Text is null, empty or whitespace; a cell
			// holding just " " still qualifies.
			AddHandsCounterCommand = new RelayCommand<StatsTableCellViewModel>(AddHandsCounterExecute, cell => cell != null && string.IsNullOrWhiteSpace(cell.Text));

			UnmergeCellsCommand = new RelayCommand(UnmergeCellsCanExecuted, ResetSpanCanExecute);
			CopyCommand = new RelayCommand(CopyCellsExecuted, CopyCellExecuteCanCecute);
			CutCommand = new RelayCommand(CopyFormattingExecuted, CopyFormattingCellCanExecute);
			PasteCommand = new RelayCommand(PasteExecute, PasteCellsCanExecute);
			CopyStyleCommand = new RelayCommand(CopyStyleExecute, PasteFormattingCellCanExecute);
			PasteStyleCommand = new RelayCommand(PasteStyleExecute, ApplyStyleToCellCanExecute);
			ClearCommand = new RelayCommand(ClearCellsExecuted, ClearCellsCanExecute);
			AddPostflopDiagramCommand = new RelayCommand(AddPostflopDiagramExecute, InsertPostflopDiagramToCellCanExecute);
			CreateFilterCommand = new RelayCommand<StatsTableCellViewModel>(CreateFilterExecute, cell => cell != null && string.IsNullOrWhiteSpace(cell.Text));
			CreateBadgeCommand = new RelayCommand<StatsTableCellViewModel>(CreateBadgeExecute, cell => cell != null && string.IsNullOrWhiteSpace(cell.Text));
			CreateExpressionStatCommand = new RelayCommand<StatsTableCellViewModel>(CreateExpressionStatExecute, cell => cell != null && string.IsNullOrWhiteSpace(cell.Text));
			InsertFilterCommand = new RelayCommand<StatsTableCellViewModel>(InsertFilterExecute, cell => cell != null && string.IsNullOrWhiteSpace(cell.Text));
			InsertBadgeCommand = new RelayCommand<StatsTableCellViewModel>(InsertBadgeExecute, cell => cell != null && string.IsNullOrWhiteSpace(cell.Text));
			InsertExpressionStatCommand = new RelayCommand<StatsTableCellViewModel>(InsertExpressionStatExecute, cell => cell != null && string.IsNullOrWhiteSpace(cell.Text));
			// Edit and Clone invoke the handler that the cell returns, and their can-execute check
			// is true only when that handler is not null.
			EditCommand = new RelayCommand<StatsTableCellViewModel>(cell => cell.GetEditorFocusHandler()(), cell => cell?.GetEditorFocusHandler() != null);
			CloneCommand = new RelayCommand<StatsTableCellViewModel>(cell => cell.GetCloneFocusHandler()(), cell => cell?.GetCloneFocusHandler() != null);

			AddColumnLeftCommand = new RelayCommand(AddColumnAfterExecuted, AddColumnLeftCanExecute);
			AddColumnRightCommand = new RelayCommand(AddColumnLeftExecuted, AddColumnRightCanExecute);
			DeleteColumnCommand = new RelayCommand(DeleteColumnExecute, DeleteColumnCanExecute);
			DeleteColumnsCommand = new RelayCommand(DeleteColumnExecuted, DeleteColumnsCanExecute);
			AddRowAboveCommand = new RelayCommand(AddRowAfterExecuted, AddRowTopCanExecute);
			AddRowBelowCommand = new RelayCommand(AddRowTopExecuted, AddRowBottomCanExecute);
			DeleteRowCommand = new RelayCommand(DeleteRowExecute, DeleteRowCanExecute);
			DeleteRowsCommand = new RelayCommand(DeleteRowsExecuted, DeleteRowsCanExecute);
			MergeCellsCommand = new RelayCommand(MergeCellsExecuted, MergeCellsCanExecute);
		}

		public void PasteExecute()
		{
			// The buffer yields null when it holds no CopyStatsTableCellsData; the paste then ends
			// before any undo transaction is opened.
			var data = Buffer.GetData<CopyStatsTableCellsData>();
			if (data == null) return;

			// Pasting and clearing the cut source share one transaction, so a single undo reverts
			// both.
			using (new UndoTransaction(UndoRedoManager, "PasteExecute"))
			{
				PasteCells(data.Cells);

				if (data.ToCut)
				{
					var dataCells = new List<StatsTableCellViewModel>();

					foreach (var cell in data.Cells)
					{
						// Copied cells keep positions relative to the copied block, and the stored
						// offsets map them back to the source table. For example, a cell at (1, 0)
						// copied from a block that started at column 3, row 2 maps to (4, 2).
						// Positions that no longer exist return null and are skipped.
						var viewModelCell = data.ParentTable.GetCell(cell.Column + data.InitialColumnInParentTable, cell.Row + data.InitialRowInParentTable);
						if (viewModelCell == null) continue;

						dataCells.Add(viewModelCell);
					}

					// The source cells are emptied and unmerged, their font view models are marked
					// as not using the template font, and OnStyleChanged then lets each cell
					// refresh its display.
					data.ParentTable.ClearCells(dataCells);
					data.ParentTable.UnmergeCells(dataCells);
					dataCells.Select(cell => cell.Content).OfType<IHasTemplatableFontOptionsViewModel>().ForEach(viewModel => viewModel.IsDefaultTemplateFont = false);
					
					dataCells.ForEach(viewModel => viewModel.OnStyleChanged());

					// Resetting the flag means a second paste of the same buffered data does not
					// clear the source again.
					data.ToCut = false;
				}
			}
		}

		public void InsertFilterExecute(StatsTableCellViewModel cell)
		{
			// A null result means no filter was chosen, so the cell is left unchanged.
			var filter = SearchMultiEntityDialogService.ShowFilterSearchDialog();
			if (filter == null) return;

			cell.SetContent(new FilterCellContentViewModel(new StatCellContent<Filter>(filter.Id), UndoRedoManager, cell));
		}

		public void InsertBadgeExecute(StatsTableCellViewModel cell)
		{
			var badge = SearchMultiEntityDialogService.ShowSearchDialog<Badge>();
			if (badge == null) return;

			// Badge content holds the badge object itself, while filter and expression content
			// hold only the entity Id.
			cell.SetContent(new BadgeCellContentViewModel(new BadgeCellContent(badge), true, cell));
		}

		public void InsertExpressionStatExecute(StatsTableCellViewModel cell)
		{
			var expression = SearchMultiEntityDialogService.ShowSearchDialog<ExpressionStat>();
			if (expression == null) return;

			cell.SetContent(new ExpressionStatCellContentViewModel(new StatCellContent<ExpressionStat>(expression.Id), UndoRedoManager, cell));
		}

		public void AddHandsCounterExecute(StatsTableCellViewModel cell)
		{
			var filter = SearchMultiEntityDialogService.ShowFilterSearchDialog();
			if (filter == null) return;

			// The hands counter is linked to the chosen filter through its Id.
			cell.SetContent(new HandsCounterCellContentViewModel(new HandsCounterCellContent() { FilterId = filter.Id}, UndoRedoManager, cell));
		}

		public void CreateFilterExecute(StatsTableCellViewModel cell)
		{
			// The new filter's Id is set on the cell before the editor opens, so the cell is
			// already linked while the filter is being edited.
			var filter = Workflow.Get<Factory<Filter>>().CreateObject();
			cell.SetContent(new FilterCellContentViewModel(new StatCellContent<Filter>() { EntityId = filter.Id }, UndoRedoManager, cell));
			ShowEditor(filter);
		}

		public void CreateBadgeExecute(StatsTableCellViewModel cell)
		{
			var badge = Workflow.Get<Factory<Badge>>().CreateObject();
			cell.SetContent(EditorFactory.GetViewModel(new BadgeCellContent(badge), UndoRedoManager, cell));
			Workflow.Get<IMultiEntityEditorService<Badge>>().ShowEditor(badge);
		}

		public void CreateExpressionStatExecute(StatsTableCellViewModel cell)
		{
			var standardExpressionStat = Workflow.Get<Factory<ExpressionStat>>().CreateObject();
			cell.SetContent(EditorFactory.GetViewModel(new StatCellContent<ExpressionStat>(standardExpressionStat.Id), UndoRedoManager, cell));
			Workflow.Get<IMultiEntityEditorService<ExpressionStat>>().ShowEditor(standardExpressionStat);
		}

		/// <summary>
		/// Resolves the editor service registered for the entity's type and opens the entity in it.
		/// </summary>
		private void ShowEditor<T>(T entity) where T : MultiEntity
		{
			Workflow.Get<IMultiEntityEditorService<T>>().ShowEditor(entity);
		}

		public void AddPostflopDiagramExecute()
		{
			// The last stored diagram info is cloned, so setting the drop position does not change
			// the stored configuration. Receive then handles it as a drop on the focused cell,
			// which therefore must not be null.
			var dragInfo = ConfigPopupHudEditor.I.LastPostflopDiagramInfo.CloneByProto();
			dragInfo.DropColumn = FocusedCell.Column;
			dragInfo.DropRow = FocusedCell.Row;
			Receive(dragInfo);
		}

		public void PasteStyleExecute()
		{
			// The early return inside the using block still disposes the transaction. Only cells
			// that are loaded and displayed receive the style.
			using (new UndoTransaction(UndoRedoManager, "PasteStyle"))
			{
				var style = Buffer.GetData<CellStyle>();
				if (style == null) return;

				var selectedCell = SelectedCells.Where(cell => cell.IsLoadedAndDisplayed);
				

				foreach (var item in selectedCell)
				{
					// Each cell gets its own clone, so the cells never share one style object.
					item.ApplyStyle(style.CloneByProto());
				}
			}
		}

		public void CopyStyleExecute()
		{
			// A copy is buffered, so later changes to the focused cell's style do not change what
			// is pasted.
			Buffer.SetData(new ObjectCopierProto().Clone(FocusedCell.GetStyle()));
		}

		public void DeleteColumnExecute()
		{
			int column, row;
			StatsTableCellViewModel cell;

			// The position is saved before deleting because the deletion may change or remove
			// FocusedCell.
			column = FocusedCell.Column;
			row = FocusedCell.Row;

			DeleteColumn(FocusedCell.Column);

			// Focus goes to the cell now at the same position, or else to the one on its left. For
			// example, if column 4 was the last column, (4, row) is null and (3, row) is tried. If
			// neither exists, focus is not set.
			cell = GetCell(column, row);
			if (cell == null)
				cell = GetCell(column - 1, row);

			if (cell == null) return;

			cell.IsFocused = true;
		}
	}
}
