/*
 * View model for a table-size picker grid laid out row by row. The constructor builds Rows ×
 * Columns cell view models. Clicking a cell through SelectCellCommand selects the rectangle from
 * the origin to that cell. SelectCommand or ClickCommand then raises UserSelectedTableSize with a
 * size taken from the selected cells. UnselectAllCommand clears the selection and resets both
 * counts to zero.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
    public class TableSizeSelectionGridViewModel : ObservableObject
    {
        /// <summary>
        /// Stands in for the row 0, column 0 slot of the grid. Its selection state is what enables
        /// SelectCommand.
        /// </summary>
        public TableSizeSelectionCellViewModel LeftTopCell;
        private int rows = 10;
        private int columns = 10;
        private int selectedRows;
        private int selectedColumns;
        private ObservableCollection<TableSizeSelectionCellViewModel> cells;
        private ICommand clickCommand;
        private ICommand unselectAllCommand;
        private RelayCommand<TableSizeSelectionCellViewModel> selectCellCommand;
        private ICommand selectCommand;

        /// <summary>
        /// Starts with an empty delegate, so SelectedClick can invoke it without a null check.
        /// </summary>
        public event EventHandler<TableSizeEventArgs> UserSelectedTableSize = delegate { };

        /// <summary>
        /// The constructor reads Rows and Columns only once. Changing them later updates bindings
        /// but does not rebuild Cells.
        /// </summary>
        public int Rows
        {
            get
            {
                return rows;
            }

            set
            {
                rows = value;
                RaisePropertyChanged("Rows");
            }
        }

        public int Columns
        {
            get
            {
                return columns;
            }

            set
            {
                columns = value;
                RaisePropertyChanged("Columns");
            }
        }

        public int SelectedRows
        {
            get
            {
                return selectedRows;
            }

            set
            {
                selectedRows = value;
                RaisePropertyChanged("SelectedRows");
            }
        }

        public int SelectedColumns
        {
            get
            {
                return selectedColumns;
            }

            set
            {
                selectedColumns = value;
                RaisePropertyChanged("SelectedColumns");
            }
        }

        public ObservableCollection<TableSizeSelectionCellViewModel> Cells
        {
            get
            {
                return cells;
            }

            set
            {
                cells = value;
                RaisePropertyChanged("Cells");
            }
        }

        public ICommand ClickCommand
        {
            get
            {
                return clickCommand;
            }
            set
            {
                clickCommand = value;
            }
        }

        public ICommand UnselectAllCommand
        {
            get
            {
                return unselectAllCommand;
            }
            set
            {
                unselectAllCommand = value;
            }
        }

        public RelayCommand<TableSizeSelectionCellViewModel> SelectCellCommand
        {
            get
            {
                return selectCellCommand;
            }
            set
            {
                selectCellCommand = value;
            }
        }

        /// <summary>
        /// Takes zero-based indices and stores the counts as index + 1. It selects each cell with
        /// Row &lt;= maxRow and Column &lt;= maxColumn and deselects the rest. For example, maxRow
        /// 2 and maxColumn 4 give SelectedRows 3, SelectedColumns 5 and 15 selected cells.
        /// </summary>
        public void SelectCells(int maxColumn, int maxRow)
        {
            SelectedRows = maxRow + 1;
            SelectedColumns = maxColumn + 1;
           
            foreach (var cell in Cells)
            {
                if (cell.Row <= maxRow && cell.Column <= maxColumn)
                {
                    cell.IsSelected = true;
                }
                else
                {
                    cell.IsSelected = false;
                }
            }
        }

        public void UnselectAll()
        {
            SelectedRows = 0;
            SelectedColumns = 0;
            foreach (var cell in Cells)
            {
                cell.IsSelected = false;
            }
        }

        public ICommand SelectCommand
        {
            get
            {
                return selectCommand;
            }
            set
            {
                selectCommand = value;
            }
        }

        /// <summary>
        /// Computes the size from the largest selected column and row, plus one each, not from
        /// SelectedRows/SelectedColumns. The column count is passed first. It needs at least one
        /// selected cell.
        /// </summary>
        private TableSize GetTableSize()
        {
            return new TableSize(
                Cells.Where(x => x.IsSelected).Max(x => x.Column) + 1,
                Cells.Where(x => x.IsSelected).Max(x => x.Row) + 1);
        }

        private void SelectedClick()
        {
            UserSelectedTableSize(this, new TableSizeEventArgs { TableSize = GetTableSize() });
        }

        /// <summary>
        /// A rectangle built by SelectCells includes LeftTopCell when that cell sits at row 0,
        /// column 0, so this returns true whenever a rectangle is selected.
        /// </summary>
        private bool CanSelectClick()
        {
            return LeftTopCell.IsSelected;
        }

        private void SelectCellClick(TableSizeSelectionCellViewModel cellVIewModel)
        {
            SelectCells(cellVIewModel.Column, cellVIewModel.Row);
        }

        public TableSizeSelectionGridViewModel()
        {
            LeftTopCell = new TableSizeSelectionCellViewModel();

            Cells = new ObservableCollection<TableSizeSelectionCellViewModel>();
            Cells.Add(LeftTopCell);
            // The counter k skips only the first pass (i 0, j 0), because LeftTopCell already
            // fills that slot. With the default 10 × 10 grid, Cells ends with 100 entries in
            // row-major order.
            var k = 0;
            for (var i = 0; i < Rows; i++)
                for (var j = 0; j < Columns; j++)
                {
                    if (k == 0)
                    {
                        k++;
                        continue;
                    }
                    
                    Cells.Add(new TableSizeSelectionCellViewModel { IsSelected = false, Column = j, Row = i });
                }
            
            // SelectCommand is gated by CanSelectClick, while ClickCommand runs the same handler
            // with no gate.
            SelectCommand = new RelayCommand(SelectedClick, CanSelectClick);

            ClickCommand = new RelayCommand(SelectedClick);

            UnselectAllCommand = new RelayCommand(UnselectAll);

            SelectCellCommand = new RelayCommand<TableSizeSelectionCellViewModel>(SelectCellClick);
        }
    }
}
