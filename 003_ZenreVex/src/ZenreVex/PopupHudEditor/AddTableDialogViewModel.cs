/*
 * Holds the state for the add-table dialog: a size-picker grid, a most-recent-first list of chosen
 * sizes, and commands. When a size is picked, OnTableSizeSelected records it in the recent list,
 * saves that list to the editor config, and then forwards columns and rows to mAddTable through
 * AddTable. Picking a recent size goes through OnAddLastTableSize, which adds the table without
 * changing the list or saving.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class AddTableDialogViewModel : global::Common.ObservableObject
    {
        #region Fields

        private readonly IAddTable mAddTable;
        /// <summary>
        /// Caps how many entries LastTableSizes keeps after a new size is recorded.
        /// </summary>
        private int mLastTableSizesLimit;

        #endregion

        #region Properties

        public ICommand AddFirstPreviousTableCommand
        {
            get { return mAddFirstPreviousTableCommand; }
            set { mAddFirstPreviousTableCommand = value; }
        }
        private ICommand mAddFirstPreviousTableCommand;

        public ICommand AddSecondPreviousTableCommand
        {
            get { return mAddSecondPreviousTableCommand; }
            set { mAddSecondPreviousTableCommand = value; }
        }
        private ICommand mAddSecondPreviousTableCommand;

        public TableSizeSelectionGridViewModel TableSizeDialog
        {
            get { return mTableSizeDialog; }
            set { mTableSizeDialog = value; RaisePropertyChanged("TableSizeDialog"); }
        }
        private TableSizeSelectionGridViewModel mTableSizeDialog;

        public ObservableCollection<TableSize> LastTableSizes
        {
            get { return mLastTableSizes; }
            set { mLastTableSizes = value; RaisePropertyChanged("LastTableSizes"); }
        }
        private ObservableCollection<TableSize> mLastTableSizes;

        public global::Common.RelayCommand<TableSize> AddLastTableSizeCommand
        {
            get { return mAddLastTableSizeCommand; }
            set { mAddLastTableSizeCommand = value; }
        }
        private global::Common.RelayCommand<TableSize> mAddLastTableSizeCommand;

        #endregion

        public void AddTable(int columns, int rows)
        {
            mAddTable.AddTable(columns, rows);
        }

        private void OnTableSizeSelected(object sender, TableSizeEventArgs e)
        {
            // A size the list already contains (per Contains) skips the list update and the save,
            // so its place in the list stays put, but the table is still added below.
            if(!LastTableSizes.Contains(e.TableSize))
            {
                LastTableSizes.Insert(0, e.TableSize);

                // With a limit of 5 and five stored sizes, inserting makes six and the oldest
                // (last) entry is dropped, leaving five.
                if(LastTableSizes.Count > mLastTableSizesLimit)
                    LastTableSizes.Remove(LastTableSizes.Last());

                // Copies the current list into the config and saves on every new size, so the
                // recent list persists.
                ConfigPopupHudEditor.I.LastAddedTableSizes = LastTableSizes.ToList();
                ConfigPopupHudEditor.I.Save();
            }

            AddTable(e.TableSize.Columns, e.TableSize.Rows);
        }

        private void OnAddLastTableSize(TableSize tableSize)
        {
            AddTable(tableSize.Columns, tableSize.Rows);
        }
    }
}
