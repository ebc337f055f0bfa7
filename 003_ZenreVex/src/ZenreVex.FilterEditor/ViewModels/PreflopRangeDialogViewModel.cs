/*
 * Holds the 169 cells of a preflop range grid for a dialog and converts them to and from a bool
 * array. SetModel adds one cell per array index to Cells, which must already be assigned, and
 * subscribes to each cell's property changes. Every such change recomputes IsFullPreflopRange,
 * which raises IsFullChanged only when the value flips. The select-all, unselect-all and invert
 * commands and OnSelectionInitiated only change cells, so they reach the flag through that same
 * path. GetModel reads each cell back by its column and row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.DataView;

namespace ZenreVex.FilterEditor
{
    public partial class PreflopRangeDialogViewModel : ViewModelBase<bool[]>, ISelectionScope
    {
        /// <summary>
        /// Backing delegate for IsFullChanged; the IsFullPreflopRange setter invokes it.
        /// </summary>
        private Action m_isFullChanged;
        private ObservableCollection<PreflopRangeCellViewModel> m_cells;
        private bool m_isFullPreflopRange;
        private ICommand m_selectAllCommand;
        private ICommand m_unselectAllCommand;
        private ICommand m_invertCommand;

        #region Events
        public event Action IsFullChanged
        {
            add
            {
                // Takes a snapshot, combines the new handler onto it and publishes it only if the
                // field still holds that snapshot, retrying otherwise so handlers added at the
                // same time on other threads are not lost.
                Action isFullChanged = this.m_isFullChanged;
                Action action;
                do
                {
                    action = isFullChanged;
                    Action value2 = (Action)Delegate.Combine((Delegate)action, (Delegate)value);
                    isFullChanged = Interlocked.CompareExchange(ref this.m_isFullChanged, value2, action);
                }
                while ((object)isFullChanged != action);
            }
            remove
            {
                // Same compare-and-retry loop as add, removing the handler instead.
                Action isFullChanged = this.m_isFullChanged;
                Action action;
                do
                {
                    action = isFullChanged;
                    Action value2 = (Action)Delegate.Remove((Delegate)action, (Delegate)value);
                    isFullChanged = Interlocked.CompareExchange(ref this.m_isFullChanged, value2, action);
                }
                while ((object)isFullChanged != action);
            }
        }
        #endregion

        #region Properties
        public ObservableCollection<PreflopRangeCellViewModel> Cells
        {
            get { return m_cells; }
            set
            {
                m_cells = value;
                RaisePropertyChanged("Cells");
            }
        }

        public bool IsFullPreflopRange
        {
            get { return m_isFullPreflopRange; }
            set
            {
                // IsFullChanged fires only on a real change, while PropertyChanged below is raised
                // on every assignment.
                if (m_isFullPreflopRange != value)
                {
                    m_isFullPreflopRange = value;
                    if(m_isFullChanged != null) m_isFullChanged();
                }
                RaisePropertyChanged("IsFullPreflopRange");
            }
        }

        public ICommand SelectAllCommand
        {
            get { return m_selectAllCommand; }
            set { m_selectAllCommand = value; }
        }

        public ICommand UnselectAllCommand
        {
            get { return m_unselectAllCommand; }
            set { m_unselectAllCommand = value; }
        }

        public ICommand InvertCommand
        {
            get { return m_invertCommand; }
            set { m_invertCommand = value; }
        }
        #endregion
        #region Methods
        #region Private

        private void OnCellPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on any cell triggers a full scan of all cells, not just the one
            // that changed.
            UpdateIsFullPreflopRange();
        }

        private void InitCommands()
        {
            SelectAllCommand = new RelayCommand(OnSelectAll);
            UnselectAllCommand = new RelayCommand(OnUnselectAll);
            InvertCommand = new RelayCommand(OnInvert);
        }

        private void OnInvert()
        {
            Cells.ForEach(x => x.IsSelected = !x.IsSelected);
        }

        private void OnSelectAll()
        {
            // Assigns only to cells that are not yet selected, so already selected cells get no
            // redundant set.
            Cells.Where(x => !x.IsSelected).ForEach(x => x.IsSelected = true);
        }

        public PreflopRangeCellViewModel GetCell(int column, int row)
        {
            // Linear search over all cells; returns null when no cell has that column and row.
            return Cells.FirstOrDefault(x => x.Column == column && x.Row == row);
        }

        private void OnUnselectAll()
        {
            Cells.ForEach(x => x.IsSelected = false);
        }


        public void OnSelectionInitiated(SelectionInitiatedArgs args)
        {
            // Toggles the selection of the cell the selection started from.
            PreflopRangeCellViewModel senderCell = args.Source.Cast<PreflopRangeCellViewModel>();
            senderCell.SetIsSelected(!senderCell.IsSelected);
        }

        private void UpdateIsFullPreflopRange()
        {
            // All returns true for an empty collection, so with no cells the range counts as full.
            IsFullPreflopRange = Cells.All(x => x.IsSelected);
        }

        #endregion

        #region Public
        #region Overrides
        public override void SetModel(bool[] model)
        {
            // The model needs at least 169 entries; index i maps to a grid column and row through
            // PreflopDiagramHelper. Cells is appended to and never cleared, so a second call adds
            // a second set of cells.
            for (int i = 0; i < 169; i++)
            {
                PreflopRangeCellViewModel viewModel = new PreflopRangeCellViewModel(PreflopDiagramHelper.GetColumn(i), PreflopDiagramHelper.GetRow(i), model[i]);
                Cells.Add(viewModel);
                viewModel.PropertyChanged += OnCellPropertyChanged;
                // Recounting inside the loop only covers the cells added so far; the value after
                // the 169th cell is the final one.
                UpdateIsFullPreflopRange();
            }
        }

        public override bool[] GetModel(bool[] model)
        {
            // Writes into the caller's array in place and returns that same array. A missing cell
            // at a mapped position gives null from GetCell, and reading IsSelected on it throws.
            for (int i = 0; i < 169; i++)
            {
                model[i] = GetCell(PreflopDiagramHelper.GetColumn(i), PreflopDiagramHelper.GetRow(i)).IsSelected;
            }

            return model;
        }
        #endregion

        #endregion
        #endregion
    }
}
