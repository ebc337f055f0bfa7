/*
 * Keyboard handling, cell-neighbour lookup, overlap checks and the command predicates and handlers
 * for a grid table view model whose cells have a column, a row and spans. Key presses either act
 * directly (Delete, Alt+X) or go through the keyboard-scope entry, which runs the clipboard
 * commands or moves focus along arrow keys to a neighbour found by matching edges. Row and column
 * commands take the focused cell's position plus its span as the insert index and hand it to
 * AddColumn, AddRow, DeleteColumns and DeleteRows. Alignment edits on the selection are grouped
 * into a single undo transaction.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor{
	public partial class StatsTableViewModel : ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>, IActualSizeObserver, IMultipleFiltersContainer, IMassCloneable, IKeyboardScope{
		
		public IEnumerable<int> GetSelectedFilterIds(){
			// The `as` cast yields null for content that is not an IFilterContainer, and OfType
			// drops those nulls. The query is lazy, so it reads the selection at enumeration time.
			return SelectedCells.Select(x => x.Content as IFilterContainer).OfType<IFilterContainer>().Select(x => x.FilterId);
		}
		
		public ViewModelBase MassClone(MassCloneDialogResult dialogResult, object parent, MassCloneHelper massCloneHelper){
			var clone = new StatsTableViewModel(massCloneHelper.CloneCells(GetModel().Cells, dialogResult, false), UndoRedoManager, parent);
			
			return clone;
		}
		
		/// <summary>
		/// Never returns false: it either returns true or throws.
		/// </summary>
		public bool CheckOverlay(){
			if(HasOverlayedCells())
				throw new System.InvalidOperationException("Last operation caused overlay of two or more cells");
				
			return true;
		}
		
		public bool HasOverlayedCells(){
			// Compares each unordered pair once, because j starts at i+1. Each test uses the
			// second cell's spans, so covered areas are compared, not just start positions.
			for(int i = 0; i < Cells.Count; i++){
				var first = Cells[i];
				
				for(int j = i+1; j < Cells.Count; j++){
					var second = Cells[j];
					
					if(first.Intersects(second.Column, second.Row, second.ColumnSpan, second.RowSpan))
						return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Keeps HighlightedCells in step with the cell's own flag. The Contains check stops the
		/// same cell being added twice.
		/// </summary>
		void ToggleHighlight(StatsTableCellViewModel cell){
			if(cell.IsHighLighted){
				if(!HighlightedCells.Contains(cell))
					HighlightedCells.Add(cell);
			}
			else{
				HighlightedCells.RemoveIfExists(cell);
			}
		}
		
		public void UnhighlightAllCells(){
			// Iterates a snapshot, so removals from HighlightedCells while flags are cleared don't
			// disturb the enumeration.
			HighlightedCells.ToList().ForEach(x => x.IsHighLighted = false);
		}

		public void OnKeyPressed(KeyEventArgs e){
			// Delete clears the selection whatever modifiers are held.
			if(e.Key == Key.Delete){
				ClearCells(SelectedCells);
			}
			else if(Keyboard.Modifiers == ModifierKeys.Alt && e.Key.Equals(Key.X) && CloneAndReplaceCommand.CanExecute(FocusedCell)){
				CloneAndReplaceCommand.Execute(FocusedCell);
			}
		}
		
		/// <summary>
		/// Returns true only when the key was handled, so the caller can pass other keys on. Ctrl
		/// with another modifier matches none of these branches.
		/// </summary>
		bool IKeyboardScope.OnKeyPressed(KeyEventArgs e) {
			if(Keyboard.Modifiers == ModifierKeys.Control) {
				if(e.Key == Key.X && CutCommand.CanExecute(null)) {
					CutCommand.Execute(null);
					return true;
				}
				else if(e.Key == Key.C && CopyCommand.CanExecute(null)) {
					CopyCommand.Execute(null);
					return true;
				}
				else if(e.Key == Key.V && PasteCommand.CanExecute(null)) {
					PasteCommand.Execute(null);
					return true;
				}
			}
			
			if(e.Key.IsArrow() && FocusedCell != null) {
				StatsTableCellViewModel otherCell = null;
				
				if(e.Key == Key.Left) {
					otherCell = GetLeftNeightbour(FocusedCell);
				}
				else if(e.Key == Key.Up) {
					otherCell = GetUpperNeightbour(FocusedCell);
				}
				else if(e.Key == Key.Right) {
					otherCell = GetRightNeightbour(FocusedCell);
				}
				else if(e.Key == Key.Down) {
					otherCell = GetBottomNeightbour(FocusedCell);
				}
				
				// An arrow key with no neighbour in that direction falls through and returns
				// false.
				if(otherCell != null) {
					FocusCell(otherCell.Column, otherCell.Row);
					return true;
				}
			}
			
			
			return false;
		}
		
		public StatsTableCellViewModel GetLeftNeightbour(StatsTableCellViewModel cell) {
			// Matches a cell on the same starting row whose right edge (Column+ColumnSpan) meets
			// this cell's left edge. For a cell at column 3, a cell at column 1 with span 2
			// matches, since 1+2=3. A neighbour starting on a different row is not found.
			return Cells.FirstOrDefault(x => x.Row == cell.Row && x.Column + x.ColumnSpan == cell.Column);
		}
		
		public StatsTableCellViewModel GetUpperNeightbour(StatsTableCellViewModel cell) {
			return Cells.FirstOrDefault(x => x.Column == cell.Column && x.Row + x.RowSpan == cell.Row);
		}
		
		public StatsTableCellViewModel GetRightNeightbour(StatsTableCellViewModel cell) {
			// For a cell at column 1 with span 2, the neighbour must start at column 3.
			return Cells.FirstOrDefault(x => x.Row == cell.Row && cell.Column + cell.ColumnSpan == x.Column);
		}
		
		public StatsTableCellViewModel GetBottomNeightbour(StatsTableCellViewModel cell) {
			return Cells.FirstOrDefault(x => x.Column == cell.Column && cell.Row + cell.RowSpan == x.Row);
		}
		
		bool AddColumnAfterCanExecute() {
			// True only when some selected cell's column equals ColumnsCount.
			return SelectedCells.Any(x => x.Column == ColumnsCount);
		}
		
		void AddColumnAfterExecuted() {
			AddColumn(FocusedCell.Column);
		}

		bool AddColumnLeftCanExecute(){
			return FocusedCell != null && !(FocusedCell.Column > FocusedCell.ParentTable.ColumnsCount);
		}

		void AddColumnLeftExecuted(){
			// Column+1+ColumnSpan-1 is Column+ColumnSpan, the index just past the focused cell's
			// right edge. Column 2 with span 3 gives 5.
			AddColumn(FocusedCell.Column+1 + FocusedCell.ColumnSpan -1);
		}

		bool AddColumnRightCanExecute(){
			// The same past-the-edge index must not exceed ColumnsCount.
			return FocusedCell != null && !(FocusedCell.Column+1 + FocusedCell.ColumnSpan -1 > FocusedCell.ParentTable.ColumnsCount);
		}
		
		bool DeleteColumnCanExecute() {
			return FocusedCell != null && ColumnsCount > 1;
		}
		
		void DeleteColumnExecuted() {
			// Distinct by column keeps one cell per column, so each column is passed once.
			DeleteColumns(SelectedCells.Distinct(x => x.Column).ToList());
		}
		
		bool DeleteColumnsCanExecute(){
			return SelectedCells != null && SelectedCells.Count > 1;
		}
		
		void AddRowAfterExecuted() {
			AddRow(FocusedCell.Row);
		}

		bool AddRowTopCanExecute() {
			return FocusedCell != null && !(FocusedCell.Row > FocusedCell.ParentTable.RowsCount);
		}

		void AddRowTopExecuted() {
			// Row+RowSpan: a focused cell at row 0 with span 2 inserts at row 2.
			AddRow(FocusedCell.Row+1+FocusedCell.RowSpan-1);
		}

		bool AddRowBottomCanExecute() {
			return FocusedCell != null && !(FocusedCell.Row+1+FocusedCell.RowSpan-1 > FocusedCell.ParentTable.RowsCount);
		}
		
		bool DeleteRowCanExecute() {
			return FocusedCell != null && RowsCount > 1;
		}
		
		void DeleteRowsExecuted(){
			DeleteRows(SelectedCells.Distinct(x => x.Row).ToList());
		}

		bool DeleteRowsCanExecute(){
			return SelectedCells != null && SelectedCells.Count > 1;
		}
		
		void MergeCellsExecuted(){
			MergeCells(SelectedCells.ToList());
		}
		
		bool MergeCellsCanExecute(){
			return SelectedCells != null && SelectedCells.Count > 1 && IsCellsMakeRectangle(SelectedCells);
		}
		
		bool ResetSpanCanExecute(){
			if(IsSelectionEmpty){
				return false;
			}
			// Enabled only when some selected cell spans more than one column or row.
			return SelectedCells.Any(x => x.ColumnSpan > 1 || x.RowSpan > 1);
		}
		
		void UnmergeCellsCanExecuted(){
			UnmergeCells(SelectedCells.ToList());
		}
		
		void CopyCellsExecuted(){
			// The flag false copies content; CopyFormattingExecuted passes true.
			CopyCells(SelectedCells, false);
		}
		
		bool CopyCellExecuteCanCecute(){
			return SelectedCells.Count > 0;
		}
		
		void CopyFormattingExecuted(){
			CopyCells(SelectedCells, true);
		}
		
		bool CopyFormattingCellCanExecute(){
			return SelectedCells.Count > 0;
		}
		
		bool PasteCellsCanExecute(){
			// Needs copied cell data in the buffer as well as a focused cell to paste at.
			return Buffer.GetData<CopyStatsTableCellsData>() != null && FocusedCell != null;
		}
		
		bool PasteFormattingCellCanExecute(){
			return FocusedCell != null && FocusedCell.HasStyle();
		}
		
		bool ApplyStyleToCellCanExecute(){
			return SelectedCells.Count > 0 && Buffer.HasData<CellStyle>();
		}
		
		void ClearCellsExecuted(){
			ClearCells(SelectedCells);
		}
		
		bool ClearCellsCanExecute(){
			return SelectedCells.Count > 0;
		}
		
		bool InsertPostflopDiagramToCellCanExecute(){
			return FocusedCell != null;
		}
		
		void HandleSetNicknameCell(StatsTableCellViewModel a){
			a.Content = new NicknameCellContentViewModel(new NicknameCellContent(), UndoRedoManager, a, true);
		}
		
		void HandleSetCashWinrateCell(StatsTableCellViewModel a){
			a.Content = new CashWinRateContentViewModel(new CashWinRateCellContent(), UndoRedoManager, a, true);
		}
		
		void HandleClearCell(StatsTableCellViewModel a){
			// Unlike the handlers above, it passes the table (this) as the parent and goes through
			// SetContent.
			a.SetContent(new TextCellContentViewModel(new TextCellContent(), UndoRedoManager, this, true));
		}

		void OnCellAddedHandler(StatsTableCell a){
			AddCell(new StatsTableCellViewModel(this, a, UndoRedoManager, false), false);
		}
		
		void RemoveColumnCellHandler(StatsTableCellViewModel a){
			// Passes the last column and row the cell covers. A cell at column 2 with span 2 and
			// row 1 with span 1 gives (3, 1).
			RemoveCellConsiderSpan(a, a.Column+a.ColumnSpan-1, a.Row+a.RowSpan-1);
		}
		
		bool RemoveColumnCellCanExecute(StatsTableCellViewModel a){
			// The cell's start must lie within the current column and row counts.
			return a.Column < ColumnsCount && a.Row < RowsCount;
		}
		
		bool RemoveRowCellCanExecute(StatsTableCellViewModel a){
			return a.Column < ColumnsCount && a.Row < RowsCount;
		}
		
		void AdjustActualSize(StatsTableCellViewModel a){
			// Adds to the totals rather than replacing them, so each call grows the table's size.
			ActualHeight += a.ActualHeight;
			ActualWidth += a.ActualWidth;
		}
		
		void AlignmentDialogViewModelValueChangedHandler(AlignmentDialogViewModel a, AlignmentDialogChangedEventArgs e){
			// The flag blocks re-entry while the selected cells' alignment is being written.
			if(isApplyingAlignment){
				return;
			}
			
			isApplyingAlignment = true;
			// Groups every cell change into one undo step.
			using(new UndoTransaction(UndoRedoManager, "Set alignment")){
				SelectedCells.ForEach(y => {
				                      	// Only the axis that the event marks as changed is
				                      	// written, so the other keeps each cell's own value.
				                      	if(e.HasHorizontalChanges){
				                      		y.HorizontalAlignment = a.HorizontalAlignment;
				                      	}
				                      	if(e.HasVerticalChanges){
				                      		y.VerticalAlignment = a.VerticalAlignment;
				                      	}
				                      });
			}
			isApplyingAlignment = false;
		}
	}
}
