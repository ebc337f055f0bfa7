/*
 * Holds the state of a stats table view model: its cell collection, row and column counts,
 * selection, focused cell, alignment dialog, frame size, command slots, and events for cell
 * deletion, addition, removal and focus changes. SetModel copies a StatsTable into this state, and
 * GetModel writes that state back into a StatsTable. Every property setter stores the new value
 * and then raises PropertyChanged under the property's name, even when the value has not changed.
 * Each event is backed by a private delegate field, so only code inside this class can raise it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatsTableViewModel : ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>, IActualSizeObserver, 
        IMultipleFiltersContainer, IMassCloneable, IKeyboardScope
    {
        /// <summary>
        /// Delegate behind PreviewCellDeleted. The explicit add and remove accessors combine
        /// handlers into this field, and the class raises the event by calling the field.
        /// </summary>
        private Action<StatsTableCellViewModel> previewCellDeleted;

        public event Action<StatsTableCellViewModel> PreviewCellDeleted
        {
            add => previewCellDeleted += value;
            remove => previewCellDeleted -= value;
        }

        /// <summary>
        /// Raised from the FocusedCell setter with the newly focused cell.
        /// </summary>
        private Action<StatsTableCellViewModel> gotFocusedCell;

        public event Action<StatsTableCellViewModel> GotFocusedCell
        {
            add => gotFocusedCell += value;
            remove => gotFocusedCell -= value;
        }

        /// <summary>
        /// Raised from the FocusedCell setter with the previously focused cell, but only when focus
        /// is cleared to null.
        /// </summary>
        private Action<StatsTableCellViewModel> lostFocusedCell;

        public event Action<StatsTableCellViewModel> LostFocusedCell
        {
            add => lostFocusedCell += value;
            remove => lostFocusedCell -= value;
        }

        private Action<StatsTableCellViewModel> cellAdded;

        public event Action<StatsTableCellViewModel> CellAdded
        {
            add => cellAdded += value;
            remove => cellAdded -= value;
        }

        private Action<StatsTableCellViewModel> cellRemoved;

        public event Action<StatsTableCellViewModel> CellRemoved
        {
            add => cellRemoved += value;
            remove => cellRemoved -= value;
        }

        public readonly UndoRedoManager UndoRedoManager;

        private List<StatsTableCellViewModel> highlightedCells;

        public List<StatsTableCellViewModel> HighlightedCells;

        private bool enableUndoRedo;

        /// <summary>
        /// Each model cell is wrapped in a new StatsTableCellViewModel that shares this table's
        /// UndoRedoManager, and is passed to AddCell with false. The cells are added before the row
        /// and column counts and the display flag are copied from the model.
        /// </summary>
        public override void SetModel(StatsTable model)
        {
            model.Cells.ForEach(x => AddCell(new StatsTableCellViewModel(this, x, UndoRedoManager, false), false));

            RowsCount = model.RowCount;
            ColumnsCount = model.ColumnCount;
            DisplayAsTableInHud = model.DisplayAsTableInHud;
        }

        /// <summary>
        /// Fills the caller's model instance and returns that same instance. Its Cells list is
        /// replaced by a new list built from each cell's GetModel, in the current order of Cells.
        /// </summary>
        public override StatsTable GetModel(StatsTable model)
        {
            model.Cells = Cells.Select(x => x.GetModel()).ToList();
            model.DisplayAsTableInHud = DisplayAsTableInHud;
            model.RowCount = RowsCount;
            model.ColumnCount = ColumnsCount;
            return model;
        }

        private ObservableCollection<StatsTableCellViewModel> cells;

        /// <summary>
        /// Setting this replaces the whole collection and raises a single "Cells" notification.
        /// </summary>
        public ObservableCollection<StatsTableCellViewModel> Cells
        {
            get => cells;
            set { cells = value; RaisePropertyChanged("Cells"); }
        }

        private int rowsCount;
        public int RowsCount
        {
            get => rowsCount;
            set
            {
                rowsCount = value;
                RaisePropertyChanged("RowsCount");
            }
        }

        private int columnsCount;
        public int ColumnsCount
        {
            get => columnsCount;
            set
            {
                columnsCount = value;
                RaisePropertyChanged("ColumnsCount");
            }
        }

        private ObservableCollection<StatsTableCellViewModel> selectedCells;
        public ObservableCollection<StatsTableCellViewModel> SelectedCells
        {
            get => selectedCells;
            set { selectedCells = value; RaisePropertyChanged("SelectedCells"); }
        }

        private StatsTableCellViewModel focusedCell;
        /// <summary>
        /// Focus events fire only when the reference changes. Moving from cell A to cell B raises
        /// GotFocusedCell(B) and does not raise LostFocusedCell(A). Moving from B to null raises
        /// LostFocusedCell(B). Setting the same cell again raises neither event, but
        /// PropertyChanged is still raised.
        /// </summary>
        public StatsTableCellViewModel FocusedCell
        {
            get => focusedCell;
            set
            {
                // The previous cell is captured before the field is overwritten, so
                // LostFocusedCell can report the cell that lost focus.
                var changed = focusedCell != value;
                var prev = focusedCell;
                focusedCell = value;
                if (changed)
                {
                    if (value != null)
                    {
                        gotFocusedCell(value);
                    }
                    else
                    {
                        lostFocusedCell(prev);
                    }
                }
                RaisePropertyChanged("FocusedCell");
            }
        }

        private AlignmentDialogViewModel alignmentDialog;
        public AlignmentDialogViewModel AlignmentDialog
        {
            get => alignmentDialog;
            set { alignmentDialog = value; RaisePropertyChanged("AlignmentDialog"); }
        }

        private bool isSelectionEmpty;

        /// <summary>
        /// Stored as a plain flag, so whatever code changes SelectedCells has to keep this value in
        /// step.
        /// </summary>
        public bool IsSelectionEmpty
        {
            get => isSelectionEmpty;
            set { isSelectionEmpty = value; RaisePropertyChanged("IsSelectionEmpty"); }
        }

        private bool displayAsTableInHud;

        public bool DisplayAsTableInHud
        {
            get => displayAsTableInHud;
            set { displayAsTableInHud = value; RaisePropertyChanged("DisplayAsTableInHud"); }
        }

        private double actualWidth;

        private double actualHeight;

        /// <summary>
        /// Ширина фрейма
        /// </summary>
        [UndoRedoTestIgnore]
        public double ActualWidth
        {
            get => actualWidth;
            set { actualWidth = value; RaisePropertyChanged("ActualWidth"); }
        }

        /// <summary>
        /// Высота фрейма
        /// </summary>
        [UndoRedoTestIgnore]
        public double ActualHeight
        {
            get => actualHeight;
            set { actualHeight = value; RaisePropertyChanged("ActualHeight"); }
        }

        /// <summary>
        /// Command slots have public setters and are left null until something assigns them.
        /// </summary>
        public ICommand DeleteRowCommand { get; set; }
        public ICommand DeleteColumnCommand { get; set; }

        public ICommand DeleteRowsCommand { get; set; }
        public ICommand DeleteColumnsCommand { get; set; }

        public ICommand AddColumnLeftCommand { get; set; }
        public ICommand AddColumnRightCommand { get; set; }
        public ICommand AddRowAboveCommand { get; set; }
        public ICommand AddRowBelowCommand { get; set; }

        public ICommand CopyCommand { get; set; }
        public ICommand CutCommand { get; set; }
        public ICommand PasteCommand { get; set; }

        public ICommand MergeCellsCommand { get; set; }
        public ICommand UnmergeCellsCommand { get; set; }

        /// <summary>
        /// The generic RelayCommand types pass a typed parameter to the handler: an Alignment here,
        /// and the target cell for the create commands below.
        /// </summary>
        public RelayCommand<Alignment> SetAlignmentCommand { get; set; }
        public ICommand CopyStyleCommand { get; set; }
        public ICommand PasteStyleCommand { get; set; }
        public ICommand ClearCommand { get; set; }

        public RelayCommand<StatsTableCellViewModel> CreateFilterCommand { get; set; }
        public RelayCommand<StatsTableCellViewModel> CreateBadgeCommand { get; set; }
        public RelayCommand<StatsTableCellViewModel> CreateExpressionStatCommand { get; set; }
    }
}
